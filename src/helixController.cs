using UnityEngine;

public class helixController : MonoBehaviour
{
    float Xinput;

    public float speed;
    float p;
    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector3 a = Input.GetTouch(0).deltaPosition;
                Xinput += a.x / 5 * Time.deltaTime * speed;
            }
        }

        Xinput += Input.GetAxis("Horizontal") * speed * Time.deltaTime;

        if (Xinput != 0)
        {
            p = Xinput;
        }

        transform.eulerAngles = new Vector3(0, -p, 0);
    }


}
