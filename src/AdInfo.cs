/*
 * Holds one custom ad: a link and its image, listed by AdsManager.
 */
using UnityEngine;

[System.Serializable]
public class AdInfo
{
    public string link;
    public Sprite gameImage;
}
