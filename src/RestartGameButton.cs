/*
 * Wires the attached Button so that a click sets "01_game" as Admob's after-action, starts a new
 * game through GameManager, and then shows an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartGameButton : MonoBehaviour
{
    private Button button;

    private void Awake()
    {
        button = GetComponent<Button>();
    }

    void Start()
    {
        button.onClick.AddListener(() => { Restart(); });
    }

    private void Restart()
    {
        Admob.instance.SetAfterAction("01_game");
        GameManager.Instance.StartNewGame();
        Admob.instance.ShowInterstitial();
    }
}
