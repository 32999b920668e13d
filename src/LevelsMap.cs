using UnityEngine;

/// <summary>
/// The level map of the menu, which reads each level's packed star ratings.
/// </summary>
public class LevelsMap : MonoBehaviour
{
    public static void CompleteLevel(int level, int stars)
    {
        PlayerPrefs.SetInt("Level" + level, stars);
    }
}
