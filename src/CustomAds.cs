/*
 * Panel for one in-house ad. setAd stores the AdInfo and puts its image on this object's Image,
 * the play button opens its link once an ad is set, and the close button hides the panel.
 */
using UnityEngine.UI;
using UnityEngine;

public class CustomAds : MonoBehaviour
{
    public static CustomAds Instance;

    AdInfo adInfo;
    

   private void Awake()
    {
        Instance = this;
    }
    public void closbtnHandler()
    {
        this.gameObject.SetActive(false);
    }

    public void playbtnHandler()
    {
        if(adInfo != null)
        {
        Application.OpenURL(adInfo.link);
        }
    }

    public void setAd(AdInfo ad)
    {
        this.adInfo = ad;

        transform.GetComponent<Image>().sprite = adInfo.gameImage;
    }
}
