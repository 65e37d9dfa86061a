/*
 * Shows the live score every frame, hides the best-score panel on any tap, and keeps the best
 * score in PlayerPrefs. A killer hit saves the score if higher and opens the lose panel; replay
 * shows an ad, zeroes the score and reloads the GameDemo scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class UIManager : MonoBehaviour
{
    public Text score;
    public Text bestscore;
   int _bestScore;
    public GameObject losePannel;
    public GameObject bestPanel;
    void Start()
    {

        loadPref();
        score.text = GameManager.Score.ToString();
        bestscore.text = _bestScore.ToString();



    }

    // Update is called once per frame
    void Update()
    {

        score.text = GameManager.Score.ToString();

        if (Input.GetMouseButtonDown(0))
        {
            bestPanel.SetActive(false);
        }

    }

    public void onHitKillerDisk()
    {
        savePref();
        losePannel.SetActive(true);
    }
    public void replyBtnHandler()
    {
       AdsManager.Instance.showAds();
        GameManager.Score = 0;
        losePannel.SetActive(false);
        SceneManager.LoadScene("GameDemo");
    }

    void savePref()
    {
        // Writes only when the current score beats the stored best.
        if (GameManager.Score> loadPref())
        {
            PlayerPrefs.SetInt("vortexscore",GameManager.Score);
        }
    }
    int loadPref()
    {
        if (PlayerPrefs.HasKey("vortexscore"))
        {
            _bestScore=PlayerPrefs.GetInt("vortexscore");
            
        }
        else
        {
            // With no stored key, the current score is stored, and the cached field is returned
            // unchanged.
            PlayerPrefs.SetInt("vortexscore", GameManager.Score);
        }
        return _bestScore;
       

    }

}
