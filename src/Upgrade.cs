using UnityEngine;

/// <summary>
/// The upgrade screen of the menu. It sets the level to play and that level's packed star ratings,
/// and shows its popup when checkShowPopUpUpgrade is set.
/// </summary>
public class Upgrade : MonoBehaviour
{
    public static int openLevel = 1;
    public static int totalStars;
    public static bool checkShowPopUpUpgrade;
}
