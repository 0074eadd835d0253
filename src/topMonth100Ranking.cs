/*
 * Downloads the top list for the month and adds one row per record under this object's transform.
 * The loading animation is visible while the request runs and is hidden in both outcomes. Each
 * valid record fills a fresh clone of the itemToPopulate prefab. A failed request leaves no rows
 * and writes an error message into the attached Text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class topMonth100Ranking : MonoBehaviour
{
    private Text text;
    [SerializeField] private GameObject itemToPopulate;
    private GameObject newEntry;
    [SerializeField] private GameObject loadingAnimation;


    private void Awake()
    {
        text = GetComponent<Text>();
    }

    void Start()
    {
        StartCoroutine(GetRankingIE());
    }

    IEnumerator GetRankingIE()
    {
        loadingAnimation.SetActive(true);

        WWW www = new WWW("http://tower-ranking.example/tower/db_get_top_month_100.php");
        yield return www;
        if (www.error == null)
        {
            loadingAnimation.SetActive(false);

            Color32 color;
            // The response is split into '#' segments, each read as uid|name|score. Segments with
            // fewer than three fields, such as a trailing empty one, are passed over.
            string[] separator = www.text.Split('#');

            int loop = 1;

            foreach (string sub in separator)
            {
                string[] subSeparator = sub.Split('|');
                if (subSeparator.Length > 2)
                {
                    newEntry = Instantiate(itemToPopulate, transform); //populate new prefab from inspector window
                    newEntry.name = itemToPopulate.name;


                    // The player's own entry is found by uid and coloured yellow, while other
                    // entries stay white.
                    if (subSeparator[0] == PlayerPrefsManager.GetPlayerID())
                    {
                        color = new Color32(255, 255, 0, 255);
                    }
                    else
                    {
                        color = new Color32(255, 255, 255, 255);
                    }

                    newEntry.GetComponent<ItemToPopulate>().place.text = loop.ToString();
                    newEntry.GetComponent<ItemToPopulate>().place.color = color;
                    newEntry.GetComponent<ItemToPopulate>().playerName.text = subSeparator[1];
                    newEntry.GetComponent<ItemToPopulate>().playerName.color = color;
                    newEntry.GetComponent<ItemToPopulate>().score.text = subSeparator[2];
                    newEntry.GetComponent<ItemToPopulate>().score.color = color;
                }


                // The place number counts every segment rather than only the drawn rows, so
                // "a|Bob|5#b|Ann|3" shows places 1 and 2.
                loop += 1;
            }
        }
        else
        {
            loadingAnimation.SetActive(false);
            text.text = "Download error.... Check your internet connection!";
        }
    }
}
