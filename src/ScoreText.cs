/*
 * Shows GameManager's score in this Text, rewritten every frame to follow changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour
{
    Text text;
    GameplayManager gameplayManager;

    void Awake()
    {
        text = GetComponent<Text>();

        gameplayManager = FindObjectOfType<GameplayManager>();
    }

    void Update()
    {
        text.text = GameManager.Instance.Score.ToString();
    }
}
