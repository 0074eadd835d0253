/*
 * Wires the attached Button so that a click sets "00_start" as Admob's after-action and then shows
 * an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackToMenuButton : MonoBehaviour
{
    private Button button;

    private void Awake()
    {
        button = GetComponent<Button>();
    }

    void Start()
    {
        button.onClick.AddListener(() => { Back(); });
    }

    private void Back()
    {
        Admob.instance.SetAfterAction("00_start");
        Admob.instance.ShowInterstitial();
    }
}
