/*
 * Runs the ball in the disk-stack mode. Each landing reported by DiskPart.onCollisionAction spends
 * one jump icon in ballContainer. A landing with no jumps left completes the current disk stage:
 * it raises onDiskLevelCompleted, which shatters that ring and drops the camera, and refills the
 * icons with one more than before. Only one landing counts per fall, because the static
 * isMessageReceived gate closes on a landing and reopens in FixedUpdate once the ball falls again.
 * Touching a levelcomplete object raises onLevelComplete after half a second, and game over resets
 * the ball and deactivates it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BallController_new : MonoBehaviour
{
    public Rigidbody rg;

    public float gravityValue;
    /// <summary>
    /// Holds the landings left before the stage completes, and the icon row shows this value plus
    /// one. Stage 1 spawns 2 icons and needs 2 landings (1, then 0); stage 2 sets this to 2, spawns
    /// 3 icons and needs 3 landings.
    /// </summary>
    int ballJumpsCount = 1;

    public Text jumpsCount;
    int incrementJumps = 2;
    public GameObject ballImage;
    public GameObject ballContainer;

    public AudioSource fallSound;
    public AudioSource balAudioSource;
    public AudioClip ballBounce;
    public AudioClip ballWrongJumpSound;

    Vector3 startingPosition;

    public GameObject jumpParticle;

    public ParticleSystem confatti;
    public ParticleSystem confatti2;

    public delegate void disklevelComplete(BallController_new bc, GameObject gameObject);
    public static event disklevelComplete onDiskLevelCompleted;
    int diskLevelCompleted = 1;

    public delegate void levelComplete(BallController_new bc);
    public static event levelComplete onLevelComplete;

    /// <summary>
    /// Static gate shared with DiskPart, which closes it when the ball lands on a segment it has
    /// already touched.
    /// </summary>
    public static bool isMessageReceived = true;
    // Start is called before the first frame update
    void Awake()
    {
        // This is captured before the first OnEnable, which moves the ball back to this point on
        // every activation.
        startingPosition = transform.position;
    }
    /// <summary>
    /// The handlers are attached in Start and detached only in OnDestroy, so they keep firing while
    /// the ball is inactive; the restart handler relies on this to reactivate it.
    /// </summary>
    void Start()
    {

        GameManager.Gm.OnStateChangeHandler += Gm_OnStateChangeHandler;
        Physics.gravity = new Vector3(0, -gravityValue, 0);
        DiskPart.onCollisionAction += DiskPart_OnCollisionAction;

        UIManager_new.OnrestartLevel += UIManager_New_OnrestartLevel;
    }

    public Text  text;

    private void OnEnable()
    {
       
        isMessageReceived = true;
        // Restores the bounce clip, because the game-over handler swaps in the wrong-jump clip.
        balAudioSource.clip = ballBounce;
        transform.position = startingPosition;
        spwanBallToFire(ballJumpsCount + 1);
        diskLevelSetText();
        rg.isKinematic = false;
        text.text = string.Empty;

    }

    private void Gm_OnStateChangeHandler(GameManager gm)
    {
        if (GameManager.Gm.currGameState == GameManager.GameStates.gameOver)
        {
            balAudioSource.clip = ballWrongJumpSound;
            balAudioSource.Play();
            removeBallsContainer();
            ballJumpsCount = 1;
            incrementJumps = 2;
            gameObject.SetActive(false);
            rg.isKinematic = true;
            rg.velocity = Vector3.zero;
            transform.position = startingPosition;

            
            
            
            
        }
       
    }

    void FixedUpdate()
    {
        if (rg.velocity.y < 0)
        {
            isMessageReceived = true;
        }
    }

    private void UIManager_New_OnrestartLevel()
    {
        ballJumpsCount = 1;
        incrementJumps = 2;
        rg.isKinematic = false;
        gameObject.SetActive(true);
        Time.timeScale = 1f;
        
    }
    private void DiskPart_OnlevelFailed(DiskPart d, Vector3 v)
    {
        removeBallsContainer();
        ballJumpsCount = 1;
        incrementJumps = 2;
        gameObject.SetActive(false);
        rg.isKinematic = true;
        rg.velocity = Vector3.zero;
        transform.position = startingPosition;
     
     }

    private void DiskPart_OnCollisionAction(DiskPart d, Vector3 v)
    {
            if (isMessageReceived)
            {
                isMessageReceived = false;
                GameObject g = Instantiate(jumpParticle, v, jumpParticle.transform.rotation);
                g.GetComponent<ParticleSystem>().Play();
                balAudioSource.Play();
                d.spwanthok();
                StartCoroutine(delayChaneColor(d));
                d.isTouched = true;
                rg.velocity = new Vector3(0, 14, 0);
                // At zero this landing finishes the stage; otherwise one icon is spent.
                if (ballJumpsCount == 0)
                {
                    if (this != null)
                    {
                        onDiskLevelCompleted.Invoke(this, d.gameObject);

                        diskLevelCompleted++;
                        diskLevelSetText();
                        removeBallsContainer();
                    }

                    // The next stage needs one more landing than this one. For example, after the
                    // second stage ballJumpsCount is 3 and four icons are spawned.
                    ballJumpsCount = incrementJumps;

                    incrementJumps++;

                    // No icons are spawned once all UIManager_new.diskLevel stages are done.
                    if (diskLevelCompleted <= UIManager_new.diskLevel)
                    {
                        spwanBallToFire(ballJumpsCount + 1);
                    }




                }
                else
                {

                    disableball();
                    ballJumpsCount--;
                }
            }



        
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "levelcomplete")
        {
            removeBallsContainer();
            collision.gameObject.layer = 8;
            // Making the ball kinematic stops it on the platform. The level counter rises at once,
            // while the deactivation and the event wait for delaytime.
            rg.isKinematic = true;
            UIManager_new.level++;
            StartCoroutine(delaytime());


        }


        if(collision.gameObject.tag == "levelEnd")
        {

            // Setting gameEnd first makes DiskPart stop forwarding landings before the game-over
            // handlers run.
            PoolManager_new.gameEnd = true;
            GameManager.Gm.setGameState(GameManager.GameStates.gameOver);

        }


    }

    IEnumerator delaytime()
    {
        yield return new WaitForSeconds(0.5f);

        gameObject.SetActive(false);
        onLevelComplete.Invoke(this);
    }

    void spwanBallToFire(int value)
    {

        for (int i = 0; i < value; i++)
        {
            GameObject g = Instantiate(ballImage);
            g.transform.SetParent(ballContainer.transform, false);

        }

    }

    /// <summary>
    /// Shows the stage being played over the total, for example 2 / 5; once every stage is done,
    /// the text is left as it is.
    /// </summary>
    void diskLevelSetText()
    {
        if (diskLevelCompleted <= UIManager_new.diskLevel)
        {
            jumpsCount.text = diskLevelCompleted.ToString() + " / " + UIManager_new.diskLevel.ToString();
        }

    }
    private void OnDestroy()
    {
        DiskPart.onCollisionAction -= DiskPart_OnCollisionAction;
        DiskPart.OnlevelFailed -= DiskPart_OnlevelFailed;
        GameManager.Gm.OnStateChangeHandler -= Gm_OnStateChangeHandler;
        UIManager_new.OnrestartLevel -= UIManager_New_OnrestartLevel;

    }

    private void removeBallsContainer()
    {
        foreach (Transform child in ballContainer.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
    }
    private void OnDisable()
    {

        // Deactivation, on level completion or game over, returns every counter to the first
        // stage.
        diskLevelCompleted = 1;
        ballJumpsCount = 1;
        incrementJumps = 2;

    }
    /// <summary>
    /// A spent icon keeps its object but loses its inner child. Counting the icons that still have
    /// a child therefore finds the last unspent one, which is then emptied, so icons are used up
    /// from the end of the row.
    /// </summary>
    void disableball()
    {
        int counter = 0;
        foreach (Transform child in ballContainer.transform)
        {
            if(child.childCount != 0)
            {
                counter++;
            }
           

        }
        Destroy(ballContainer.transform.GetChild(counter-1).GetChild(0).gameObject);
    }
    IEnumerator delayChaneColor(DiskPart d)
    {
        yield return new WaitForSeconds(.1f);
        d.changeColor();
    }

    public void GameEndSound()
    {
        StartCoroutine(playGameEndSound());
    }
    IEnumerator playGameEndSound()
    {
        balAudioSource.PlayOneShot(ballWrongJumpSound);
        // Waits for the wrong-jump clip to finish before playing the fall sound; WaitForSeconds
        // uses scaled time.
        yield return new WaitForSeconds(ballWrongJumpSound.length);
        fallSound.Play();
    }
}
