/*
 * Moves the camera 3.5 units down over one second with a DOTween tween after each completed disk
 * stage, and returns it to its starting position whenever the component is enabled. Game over and
 * level completion disable the component.
 */
using UnityEngine;
using DG.Tweening;

public class CameraFollwer : MonoBehaviour
{
    public Transform player;
    bool isgameEnded;
    Vector3 startingPostion;
    private void Awake()
    {
        startingPostion = transform.position;

        // The ball events are attached in Awake and are not detached when the component is
        // disabled, so the stage-completion moves still run while it is disabled.
        BallController_new.onLevelComplete += BallController_New_OnLevelComplete;
        BallController_new.onDiskLevelCompleted += BallController_New_OnDiskLevelCompleted;
    }

    // Start is called before the first frame update
    void Start()
    {
        GameManager.Gm.OnStateChangeHandler += Gm_OnStateChangeHandler;


    }

    private void Gm_OnStateChangeHandler(GameManager gm)
    {
        if (GameManager.Gm.currGameState == GameManager.GameStates.gameOver)
        {
            this.enabled = false;
        }
    }

    private void OnEnable()
    {
        transform.position = startingPostion;
    }
    private void BallController_New_OnDiskLevelCompleted(BallController_new bc, GameObject gameObject)
    {

        transform.DOMove(new Vector3(transform.position.x, transform.position.y - 3.5f, transform.position.z), 1);
    }

    private void BallController_New_OnLevelComplete(BallController_new bc)
    {
        this.enabled = false;
    }
    private void OnDestroy()
    {
        BallController_new.onLevelComplete -= BallController_New_OnLevelComplete;
        BallController_new.onDiskLevelCompleted -= BallController_New_OnDiskLevelCompleted;
        GameManager.Gm.OnStateChangeHandler -= Gm_OnStateChangeHandler;
    }
}
