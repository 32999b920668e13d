using SkyGameKit;
using UnityEngine;

/// <summary>
/// The game scene's panels. coutAds counts the end screen's exits that may show an interstitial.
/// </summary>
public class UIManager : SgkSingleton<UIManager>
{
    public static int coutAds;
    public GameObject ChuyenCanh;

    public void ShowChuyenCanh()
    {
        ChuyenCanh.SetActive(true);
    }
}
