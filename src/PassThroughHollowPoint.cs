using UnityEngine;

public class PassThroughHollowPoint : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        transform.eulerAngles = new Vector3(-90, Random.Range(0, 360), 0);
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
        print("i am invisible");
    }
}
