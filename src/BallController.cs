/*
 * Drives the ball in the tile-breaking mode. It bounces straight up at a fixed speed on landing,
 * and each time it leaves a sensor trigger it raises onPassSensorHandler with the sensor's parent,
 * scores a point and schedules that parent for removal. Hitting a killer disk ends the game and
 * freezes time, and returning to the play state resets the position and the time scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallController : MonoBehaviour
{
    Rigidbody rg;

    public float forceAmount;

    public bool isforceApplied;
    public AudioSource ballSound;
    public AudioSource bounce;
    public AudioSource tileBreakSound;
    public AudioSource gameEndSound;

    public UIManager uiManager;

    public ParticleSystem particle;
    public float gravityValue = -10;
    public delegate void onPassSensor(BallController ball,GameObject g);
    public static event onPassSensor onPassSensorHandler;
    // Start is called before the first frame update
    void Start()
    {
        rg = GetComponent<Rigidbody>();
        // The sign is flipped: a gravityValue of 10 yields Physics.gravity (0, -10, 0).
        Physics.gravity = new Vector3(0, -gravityValue, 0);
        GameManager.Gm.OnStateChangeHandler += OnstateChangeHanlder;

        Time.timeScale = 1f;
       
    }

    void OnstateChangeHanlder(GameManager gm)
    {
        if(GameManager.Gm.currGameState == GameManager.GameStates.gameOver)
        {
            print("game oveer");
        }
        if (GameManager.Gm.currGameState == GameManager.GameStates.play)
        {
            transform.position = new Vector3(0, 3.78f, -2.099f);
            Time.timeScale = 1f;
        }
    }
    private void OnDestroy()
    {
        GameManager.Gm.OnStateChangeHandler -= OnstateChangeHanlder;
    }
    private void FixedUpdate()
    {
        rg.velocity = Vector3.ClampMagnitude(rg.velocity, 14);
      
        // Mathf.Sign returns 1 for zero, so the bounce is armed only while the ball is actually
        // falling.
        if(Mathf.Sign(rg.velocity.y) == -1)
        {
            isforceApplied = true;
        }
    }

    private void OnCollisionEnter(Collision collisionInfo)
    {
      
        // The flag lets only the first contact of a landing bounce, and the new upward velocity
        // also removes any sideways motion.
        if (isforceApplied)
        {
            isforceApplied = false;
            bounce.Play();
            rg.velocity = new Vector3(0, forceAmount, 0);
            
          

        }
    }


    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "sensor")
        {
            if(this != null)
            {
                onPassSensorHandler.Invoke(this, other.transform.parent.gameObject);

            }
            
            // The children of that parent, including the pieces that breakingEffect throws, are
            // destroyed with it after 4 seconds.
            Destroy(other.transform.parent.gameObject, 4f);
            particle.Play();

            GameManager.Score++;
            ballSound.Play();

        }
      

    }

    public void touchedKillerDisk()
    {
        gameEndSound.Play();
        uiManager.onHitKillerDisk();
        GameManager.Gm.setGameState(GameManager.GameStates.gameOver);
        // Time is frozen last, after the game-over handlers have run; the play-state handler sets
        // it back to 1.
        Time.timeScale = 0;
    }


   
}
