/*
 * Saves the player name when the button is clicked, after prefilling the field from stored prefs.
 * After saving it shows a saved icon and refreshes the ranking scores.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class SaveNameButton : MonoBehaviour
{
    Button button;
    InputField nameField;

    GetRankingScores getRankingScores;

    [SerializeField]
    GameObject savedIco;

    void Awake()
    {
        button = GetComponent<Button>();
        nameField = GetComponentInParent<InputField>();

        getRankingScores = FindObjectOfType<GetRankingScores>();
    }

    void Start()
    {
        nameField.text = PlayerPrefsManager.GetPlayerName();

        button.onClick.AddListener(() => {SaveMyName();});

        savedIco.SetActive(false);
    }

    void SaveMyName()
    {
        // An empty field does nothing. Otherwise every character other than ASCII letters, digits
        // and spaces is stripped before saving, so "ab-c!1" becomes "abc1".
        if (nameField.text != string.Empty)
        {
            nameField.characterLimit = 20;
            nameField.text = Regex.Replace(nameField.text, "[^a-zA-Z0-9 ]", string.Empty);

            PlayerPrefsManager.SetPlayerName(nameField.text);

            savedIco.SetActive(true);
            getRankingScores.UpdateScores();

        }
    }
}
