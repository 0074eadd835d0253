/*
 * Keeps one music player across scenes. The first copy to wake survives scene loads, and later
 * copies destroy themselves. Start plays the AudioSource on a loop at the saved volume.
 * ChangeVolume sets the volume without saving it.
 */
using UnityEngine;

/// <summary>
/// Loops the background music at the saved volume and survives scene loads.
/// </summary>
public class MusicManager : MonoBehaviour
{
    private static MusicManager instance;

    private AudioSource audioSource;

    private void Awake()
    {
        MakeSingelton();
        audioSource = GetComponent<AudioSource>();
    }

    private void MakeSingelton()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    private void Start()
    {
        audioSource.volume = PlayerPrefsManager.GetMusicState();
        audioSource.loop = true;
        audioSource.Play();
    }

    public void ChangeVolume(float volume)
    {
        audioSource.volume = volume;
    }
}
