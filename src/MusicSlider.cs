/*
 * Links a slider to the music volume. It starts at the saved music state, pushes its value to
 * MusicManager every frame and saves it on each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicSlider : MonoBehaviour
{

    MusicManager musicManager;
    Slider musicSlider;

    void Awake()
    {
        musicManager = FindObjectOfType<MusicManager>();
        musicSlider = GetComponent<Slider>();
    }

    void Start()
    {
        musicSlider.value = PlayerPrefsManager.GetMusicState();

        musicSlider.onValueChanged.AddListener(delegate {SaveMusicVolume();});
    }

    void Update()
    {
        musicManager.ChangeVolume(musicSlider.value);
    }

    void SaveMusicVolume()
    {
        PlayerPrefsManager.SetMusicState(musicSlider.value);
    }
}
