/*
 * One segment of a disk ring. A ball landing on an untouched segment is forwarded through
 * onCollisionAction with the first contact point, unless PoolManager_new.gameEnd is set, and the
 * ball then marks the segment as touched. Landing on a touched segment ends the run from here,
 * with the game-end sound, confetti, a red color and a push up and back. When onDiskLevelCompleted
 * names any segment of the same ring, every segment of that ring flies off and is destroyed a
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class DiskPart : MonoBehaviour
{
    Rigidbody rg;


    public Vector3 dir;

    Material material;
    public bool isTouched;
    public delegate void onCollisionHandler(DiskPart d, Vector3 v);

    public static event onCollisionHandler onCollisionAction;
    public static event onCollisionHandler OnlevelFailed;

    public GameObject thok;

    Vector3 collisionPostion;
    // Start is called before the first frame update
    public void Start()
    {
        material = GetComponent<MeshRenderer>().material;
        rg = GetComponent<Rigidbody>();
        BallController_new.onDiskLevelCompleted += BallController_New_OnDiskLevelCompleted;
    }

    private void BallController_New_OnDiskLevelCompleted(BallController_new bc, GameObject completedDisk)
    {

        // Compares parents, so every segment of the completed disk's ring, the completed disk
        // included, breaks off.
        if (transform.parent == completedDisk.transform.parent)
        {

            gameObject.layer = 8;

            rg.isKinematic = false;
            rg.AddForce(dir * 30, ForceMode.Impulse);
            rg.AddTorque(dir * 20, ForceMode.Impulse);
            Destroy(gameObject, 1f);
        }

    }





    IEnumerator timeDelay()
    {
        yield return new WaitForSeconds(1.5f);
        GameManager.Gm.setGameState(GameManager.GameStates.gameOver);
    }
    public void OnCollisionEnter(Collision collision)
    {



        // Segments tagged levelcomplete are left to the ball's own collision handling.
        if (collision.gameObject.tag == "ball" && gameObject.tag != "levelcomplete")
        {


             if (isTouched)
            {

                GameObject g =  GameObject.FindWithTag("ball");
               

                // Closing the shared gate keeps the ball from counting any landing until it starts
                // falling again.
                BallController_new.isMessageReceived = false;
                g.GetComponent<BallController_new>().GameEndSound();
                g.GetComponent<BallController_new>().confatti.Play();
                g.GetComponent<BallController_new>().confatti2.Play();
                material.color = new Color(colorNumberConversion(211), colorNumberConversion(36), colorNumberConversion(48));
                g.GetComponent<Rigidbody>().velocity = new Vector3(0, 14, -4);
            }

            else if (this != null)
            {
                if(!PoolManager_new.gameEnd)
                {
                    Vector3 v = Vector3.zero;
                    collisionPostion = collision.transform.position;

                    // With no contact points, v stays at the origin.
                    if (collision.contacts.Length != 0)
                    {
                        v = collision.contacts[0].point;
                    }
                    onCollisionAction.Invoke(this, v);
                
                }
               

            }

        }


    }

    public void changeColor()
    {
        material.color = new Color(colorNumberConversion(238), colorNumberConversion(59), colorNumberConversion(159));
    }
    /// <summary>
    /// Maps a 0–255 channel value to Unity's 0–1 range; for example, 211 becomes about 0.83.
    /// </summary>
    float colorNumberConversion(float num)
    {
        return num / 255f;
    }



    private void OnBecameInvisible()
    {

    }
    private void OnDestroy()
    {
        BallController_new.onDiskLevelCompleted -= BallController_New_OnDiskLevelCompleted;
    }

    public void spwanthok()
    {
        GameObject g = Instantiate(thok);
        g.transform.parent = transform;

          // The marker is first placed at the segment's visual center in world space, then nudged
          // 0.05 along local z and reset to zero local rotation.
          g.transform.position = GetComponent<Renderer>().bounds.center;
        g.transform.localPosition= new Vector3(g.transform.localPosition.x, g.transform.localPosition.y, g.transform.localPosition.z-0.05f);
         g.transform.localEulerAngles = new Vector3(0, 0, 0);
        g.transform.localScale = new Vector3(0.12f, 0.12f, 0.12f);
    }
}
