/*
 * Makes a ring piece break away. When BallController reports passing a sensor whose parent object
 * is this piece's parent, the piece turns dynamic and receives an impulse and a torque along its
 * right axis, both scaled by vector.x; pressing Space does the same.
 */
using UnityEngine;
using DG.Tweening;
public class breakingEffect : MonoBehaviour
{
    Rigidbody rg;
    public Vector3 vector;
    // Start is called before the first frame update
    void Start()
    {
        BallController.onPassSensorHandler += BallController_OnPassSensorHandler;
        rg = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Space))
        {
            rg.isKinematic = false;

            // The integer Random.Range excludes its upper bound, so the force factor is 20 to 24.
            rg.AddForce(transform.right * vector.x * Random.Range(20, 25), ForceMode.Impulse);
            rg.AddTorque(transform.right * vector.x * 20, ForceMode.Impulse);



        }
    }

    private void breakingApplyForce()
    {
        rg.isKinematic = false;

        rg.AddForce(transform.right * vector.x * Random.Range(20, 25), ForceMode.Impulse);
        rg.AddTorque(transform.right * vector.x * 20, ForceMode.Impulse);
    }

    private void BallController_OnPassSensorHandler(BallController ball, GameObject other)
    {
        if(transform.parent.gameObject == other.gameObject)
        {
            breakingApplyForce();
        }
    }

    private void OnDestroy()
    {
        BallController.onPassSensorHandler -= BallController_OnPassSensorHandler;
    }
}
