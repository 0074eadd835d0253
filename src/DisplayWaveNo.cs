/*
 * Writes the GameplayManager wave number into this Text once, in Start, so later changes do not
 * show.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayWaveNo : MonoBehaviour
{
    Text text;
    GameplayManager gameplayManager;

    void Awake()
    {
        gameplayManager = FindObjectOfType<GameplayManager>();
        text = GetComponent<Text>();
    }

    void Start()
    {
        text.text = "WAVE " + gameplayManager.WaveNo;
    }
}
