/*
 * Flips the saved sound state between 1 and 0 on each click and shows the matching icon, rechecked
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{
    Image myImage;

    [SerializeField]
    Sprite soundOffSprite;
    [SerializeField]
    Sprite soundOnSprite;

    Button button;

    void Awake()
    {
        myImage = GetComponent<Image>();
        button = GetComponent<Button>();
    }

    void Start()
    {
        button.onClick.AddListener(() => {Toggle();});
    }

    void Update()
    {
        if (PlayerPrefsManager.GetSoundState() == 1)
        {
            myImage.sprite = soundOnSprite;
        }
        else
        {
            myImage.sprite = soundOffSprite;
        }
    }

    void Toggle()
    {
        // Any value other than 1 counts as off, so a click from such a value sets the state to 1.
        if (PlayerPrefsManager.GetSoundState() == 1)
        {
            PlayerPrefsManager.SetSoundState(0);
        }
        else
        {
            PlayerPrefsManager.SetSoundState(1);
        }
    }
}
