using SkyGameKit;
using UnityEngine;

/// <summary>
/// The player's saved data: the stars owned and the sessions played.
/// </summary>
public class GameData : PersistentSingleton<GameData>
{
    public int star;
    public int checkSessionPlay;

    void Awake()
    {
        star = PlayerPrefs.GetInt(DataPlayerPrefs.KEY_STAR);
        checkSessionPlay = PlayerPrefs.GetInt(DataPlayerPrefs.KEY_SESSIONPLAY);
    }

    public void AddStar(int amount)
    {
        star += amount;
        PlayerPrefs.SetInt(DataPlayerPrefs.KEY_STAR, star);
    }
}
