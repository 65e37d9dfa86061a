/*
 * Spins the object about the Y axis by an accumulated angle. The angle is fed by horizontal touch
 * drags, at a fifth of the pixel delta, and by the Horizontal axis, both scaled by speed and frame
 * time.
 */
using UnityEngine;

public class helixController : MonoBehaviour
{
    float Xinput;

    public float speed;
    float angle;
    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector3 moved = Input.GetTouch(0).deltaPosition;
                Xinput += moved.x / 5 * Time.deltaTime * speed;
            }
        }

        Xinput += Input.GetAxis("Horizontal") * speed * Time.deltaTime;

        if (Xinput != 0)
        {
            angle = Xinput;
        }

        transform.eulerAngles = new Vector3(0, -angle, 0);
    }


}
