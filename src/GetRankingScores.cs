/*
 * Posts the player's scores to the ranking server and shows the monthly ranking in the attached
 * Text. UpdateScores hides the name field and starts two coroutines that run side by side. One
 * posts the stored best score. The other posts the current game score to the monthly table, then
 * downloads the monthly list and formats it. The name field is shown again only when that download
 * succeeds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GetRankingScores : MonoBehaviour
{
    private Text text;
    [SerializeField] private GameObject EnterNameField;

    private void Awake()
    {
        text = GetComponent<Text>();
    }


    void Start()
    {
        text.text = "Downloading ranking data.....";
        UpdateScores();
    }

    void Update()
    {
    }

    public void UpdateScores()
    {
        // Hidden until the monthly list arrives, and it stays hidden if the download fails.
        EnterNameField.SetActive(false);

        StartCoroutine(SaveRecordIE());
        StartCoroutine(UpdateMonthScoreIE());
    }

    IEnumerator SaveRecordIE()
    {
        string playerName;
        // An empty stored name is sent as "Player".
        if (PlayerPrefsManager.GetPlayerName() == string.Empty)
        {
            playerName = "Player";
        }
        else
        {
            playerName = PlayerPrefsManager.GetPlayerName();
        }

        WWWForm form = new WWWForm();
        form.AddField("uid", PlayerPrefsManager.GetPlayerID());
        form.AddField("name", playerName);
        form.AddField("score", PlayerPrefsManager.GetBestScore());

        WWW www = new WWW("http://tower-ranking.example/tower/db_set_highscore.php", form);
        yield return www;
        Debug.Log(www.text);
    }

    IEnumerator UpdateMonthScoreIE()
    {
        string playerName;
        if (PlayerPrefsManager.GetPlayerName() == string.Empty)
        {
            playerName = "Player";
        }
        else
        {
            playerName = PlayerPrefsManager.GetPlayerName();
        }

        WWWForm form = new WWWForm();
        form.AddField("uid", PlayerPrefsManager.GetPlayerID());
        form.AddField("name", playerName);
        form.AddField("score", GameManager.Instance.Score);

        WWW www = new WWW("http://tower-ranking.example/tower/db_set_month_score.php", form);
        yield return www;



        //Get ranking
        WWW www2 = new WWW("http://tower-ranking.example/tower/db_get_month_score.php" + "?uid=" + PlayerPrefsManager.GetPlayerID());
        // Sent only after the monthly post has completed.
        yield return www2;
        if (www2.error == null)
        {
            string rankingString = string.Empty;

            // Records are split on '#' and their fields on '|' as place|uid|name|score. Segments
            // with fewer than four fields, such as an empty one, are skipped. For example,
            // "1|a|Bob|120#2|b|Ann|90" yields the lines "1. Bob: 120" and "2. Ann: 90".
            string[] separator = www2.text.Split('#');
            int loop = 0;
            foreach (string sub in separator)
            {
                string[] separator2 = sub.Split('|');
                if (separator2.Length > 3)
                {
                    // loop counts the records already written, so a line break goes only between
                    // them.
                    if (loop > 0)
                    {
                        rankingString += "\n";
                    }

                    // The current player's row, matched by uid, is wrapped in a yellow rich-text
                    // color tag.
                    if (separator2[1] == PlayerPrefsManager.GetPlayerID())
                    {
                        rankingString += "<color=yellow>";
                    }

                    rankingString += separator2[0] + ". ";
                    rankingString += separator2[2];
                    rankingString += ": ";
                    rankingString += separator2[3];

                    if (separator2[1] == PlayerPrefsManager.GetPlayerID())
                    {
                        rankingString += "</color>";
                    }

                    loop += 1;
                }
            }

            text.text = rankingString;
            EnterNameField.SetActive(true);
        }
        else
        {
            text.text = "Error.... Check your internet connection!";
        }
    }
}
