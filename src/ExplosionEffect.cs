using UnityEngine;

public class ExplosionEffect : MonoBehaviour {
    Rigidbody rg;
	// Use this for initialization
	void Start ()
    {
        rg = GetComponent<Rigidbody>();
    }	
	// Update is called once per frame
	void Update ()
    {
		if(Input.GetKeyDown(KeyCode.Space)) 
        {
         }
	}
}
