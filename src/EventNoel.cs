using UnityEngine;

/// <summary>
/// The event screen of the menu. modePlay is the mode chosen there: 0 normal, 1 hard, 2 crazy.
/// </summary>
public class EventNoel : MonoBehaviour
{
    public static int modePlay;
}
