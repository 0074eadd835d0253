/*
 * Drives a music button. Its icon follows the saved music state every frame, and each click shows
 * or hides a volume slider, which starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButton : MonoBehaviour
{
    Button button;
    Image myImage;

    [SerializeField]
    Sprite musicOnSprite;
    [SerializeField]
    Sprite musicOffSprite;

    [SerializeField]
    GameObject musicSlider;

    bool isSliderVisible;

    void Awake()
    {
        button = GetComponent<Button>();
        myImage = GetComponent<Image>();
    }

    void Start()
    {
        musicSlider.SetActive(false);

        button.onClick.AddListener(() => {ToggleMusic();});
    }

    void Update()
    {
        // A saved value of 0 shows the off icon, and any other value shows the on icon.
        if (PlayerPrefsManager.GetMusicState() == 0)
        {
            myImage.sprite = musicOffSprite;
        }
        else
        {
            myImage.sprite = musicOnSprite;
        }
    }


    void ToggleMusic()
    {
        // isSliderVisible mirrors the slider's active state; Start hides the slider to match the
        // field's default of false.
        if (isSliderVisible)
        {
            musicSlider.SetActive(false);
            isSliderVisible = false;
        }
        else
        {
            musicSlider.SetActive(true);
            isSliderVisible = true;
        }
    }
}
