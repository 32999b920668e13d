using EasyMobile;
using UnityEngine;

/// <summary>
/// The shop, across scene loads. checkAds stays 0 while ads are not removed; no purchase exists
/// here. check is the reward that the running rewarded video grants: 1 is the end screen's x2 star.
/// </summary>
public class Shop : MonoBehaviour
{
    public static Shop instance;
    public int acountDay;
    public int checkAds;
    public int check;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        acountDay = PlayerPrefs.GetInt("KEY_DAY");
        AdManager.RewardedAdCompleted -= GrantReward;
        AdManager.RewardedAdCompleted += GrantReward;
    }

    static void GrantReward()
    {
        if (instance.check == 1)
        {
            EndGameUI.Instance.ExtraStar();
        }
    }
}
