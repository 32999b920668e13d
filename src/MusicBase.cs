using UnityEngine;

/// <summary>
/// Plays the music through its AudioSource, across scene loads.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicBase : MonoBehaviour
{
    public static MusicBase Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
