using UnityEngine;

/// <summary>
/// Plays the sound effects, across scene loads.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundBase : MonoBehaviour
{
    public static SoundBase _instance;
    public AudioClip Lose;
    public AudioClip Click;

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlayOne(AudioClip clip)
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
