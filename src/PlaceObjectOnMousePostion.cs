using UnityEngine;

public class PlaceObjectOnMousePostion : MonoBehaviour {
    public int distance = 10;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
			{
					Vector3 mouse  = Input.mousePosition;
					Vector3 objectPosition = Camera.main.ScreenToWorldPoint(new Vector3(mouse.x,mouse.y,distance));
					GameObject.CreatePrimitive(PrimitiveType.Cube).transform.position = objectPosition;
			}
	}
}
