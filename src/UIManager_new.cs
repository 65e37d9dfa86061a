/*
 * Drives the menus and level flow through static counters and DOTween radial fills. Awake advances
 * the loaded level and sets diskLevel to level + 2, so a first start or a saved level 1 gives
 * level 1 and three plain disks. Play fills the load circle, then shows the HUD and the ball.
 * Completion fills its circle over a second, then saves, returns to the main menu and shows an ad.
 * Game over shows an ad and opens the failed panel after a one-second wait. Restart raises
 * OnrestartLevel, which the tower pool answers by respawning.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Options;



public class UIManager_new : MonoBehaviour
{
    //#menu------menu
    public GameObject mainMenu;
    public GameObject levelLoad;
    public GameObject levelFailed;
    public GameObject levelCompletion;
    public GameObject ball;
    public GameObject hudMenu;
    public Text levelTextMainMenu;
    public Text levelLoadText;
    public Text levelFailedText;
    public Text levelCompletionText;
    public Image circleLevelCompletion;
    public Image circleLevelfailed;
    public Image circleLevelLoad;

    // #levellogic------levllogic
    public static int level = 1;

    //##level_length_manage
    public static int diskLevel=3;

    //##hurddle_Manage
    public static int hurddleLevel = 1;

    public delegate void restartLevel();
    /// <summary>
    /// Raised by the restart button; with no subscribers the null check skips it.
    /// </summary>
    public static event restartLevel OnrestartLevel;

    //##ad_manger_count
    public static int adCount=0;

    void Awake()
    {
        loadPref();
        level = level + 1;
        diskLevel = level + 2;
        

       

    }
    void Start()
    {
       levelTextMainMenu.text = "LEVEL " + level.ToString();
       GameManager.Gm.OnStateChangeHandler += Gm_OnStateChangeHandler;
       BallController_new.onLevelComplete += BallController_New_OnLevelComplete;



    }
    void Gm_OnStateChangeHandler(GameManager gm)
    {

        if(GameManager.Gm.currGameState==GameManager.GameStates.gameOver)
        {
            adCount++;
            AdsManager.Instance.showAds();
            hudMenu.SetActive(false);
            levelFailedText.text = "LEVEL " + level.ToString();
            // The fill ends at 0.5 s, before the panel appears at 1 s.
            circleLevelfailed.DOFillAmount(1, 0.5f).SetEase(Ease.Linear);
            StartCoroutine(delayForParticleSystem());          
            
        }
    }

    IEnumerator delayForParticleSystem()
    {
        yield return new WaitForSeconds(1f);
        levelFailed.SetActive(true);
    }
    void DiskPart_OnlevelFailed(DiskPart d, Vector3 v)
    {
        hudMenu.SetActive(false);
        levelFailedText.text = "LEVEL " + level.ToString();
        circleLevelfailed.DOFillAmount(1, 0.5f).SetEase(Ease.Linear);
        levelFailed.SetActive(true);
        // Unsubscribes itself, so it fires once per restart, which subscribes it again.
        DiskPart.OnlevelFailed -= DiskPart_OnlevelFailed;




    }
    void BallController_New_OnLevelComplete(BallController_new bc)
    {
        hudMenu.SetActive(false);
        levelCompletionText.text = "LEVEL " + level.ToString();
        
        levelCompletion.SetActive(true);
        circleLevelCompletion.DOFillAmount(1f, 1)
            .SetEase(Ease.Linear).OnComplete(onLevelCompletion);
        


    }
    void onLevelCompletion()
    {
        savePref();
        levelTextMainMenu.text = "LEVEL " + level.ToString();
        levelCompletion.SetActive(false);
        // Resetting the fill makes the next completion animate from empty.
        circleLevelCompletion.fillAmount = 0;
        mainMenu.SetActive(true);
        adCount++;
        AdsManager.Instance.showAds();
    }


    void circleAnimation(Image circle,GameObject target)
    {
        // The lambda captures the object so the callback hides whichever object was passed.
        circle.DOFillAmount(1, 0.5f)
            .SetEase(Ease.Linear).OnComplete(()=> { hideObject(target); });

    }

    void hideObject(GameObject g)
    {
        g.SetActive(false);
    }

    //# buttonHadnler

    public void playbtnHandler()
    {
         
        mainMenu.SetActive(false);
        levelLoad.SetActive(true);
        circleLevelLoad.DOFillAmount(1, 0.5f)
            .SetEase(Ease.Linear).OnComplete(playstart);
        levelTextMainMenu.text = "LEVEL " + level.ToString();
        // Shows the number of plain disks the level will spawn.
        levelLoadText.text = diskLevel.ToString();
        
        Camera.main.GetComponent<CameraFollwer>().enabled = true;
        
    }

    void playstart()
    {
        
        hudMenu.SetActive(true);
        levelLoad.SetActive(false);
        circleLevelLoad.fillAmount = 0;
        ball.SetActive(true);

    }

    public void restartBtnHandler()
    {

        
        BallController_new.onLevelComplete -= BallController_New_OnLevelComplete;
        BallController_new.onLevelComplete += BallController_New_OnLevelComplete;
        DiskPart.OnlevelFailed += DiskPart_OnlevelFailed;

        hudMenu.SetActive(true);
        if(OnrestartLevel !=null)
        {

            // The pool answers by spawning a new tower, so gameEnd is cleared and the panel is
            // hidden in the same call.
            OnrestartLevel();
        }

       
        PoolManager_new.gameEnd = false;
        levelFailed.SetActive(false);
        circleLevelfailed.fillAmount = 0;
        Camera.main.GetComponent<CameraFollwer>().enabled = true;

       

    }
    //#loadAndsavePref

    void savePref()
    {
        PlayerPrefs.SetInt("helixjump", level);
    }
    void OnDestroy()
    {
        GameManager.Gm.OnStateChangeHandler -= Gm_OnStateChangeHandler;
        BallController_new.onLevelComplete -= BallController_New_OnLevelComplete;
        DiskPart.OnlevelFailed -= DiskPart_OnlevelFailed;
    }

    void loadPref()
    {
       if(PlayerPrefs.HasKey("helixjump"))
        {
            // Awake advances level, so the saved level is read one below it.
            level = PlayerPrefs.GetInt("helixjump") - 1;
        }
        else
        {
            level = PlayerPrefs.GetInt("helixjump");
        }

    }
}
