/*
 * Gives a killer segment a one-off random yaw at start, or an endless 2-second yoyo turn to 90
 * degrees. Any collision with an object named ball calls its BallController's touchedKillerDisk.
 */
using DG.Tweening;
using UnityEngine;

public class RotateKiller : MonoBehaviour
{
    
  public int max;
    public int min;
    public bool isTweening;

   
    void Start()
    {
       
       
        if (!isTweening)
        {
            // Integer Range, so the angle is min up to max − 1.
            transform.Rotate(0, Random.Range(min, max), 0);
        }
        else
        {
            transform.DORotate(new Vector3(0, 90, 0), 2f, RotateMode.Fast).SetLoops(-1,LoopType.Yoyo);
        }

        
        
    }
    /// <summary>
    /// OnCollisionEnter is called when this collider/rigidbody has begun
    /// touching another rigidbody/collider.
    /// </summary>
    /// <param name="collisionInfo">The Collision data associated with this collision.</param>
    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.name=="ball")
        {
            collisionInfo.gameObject.GetComponent<BallController>().touchedKillerDisk();
        }
    }
}
