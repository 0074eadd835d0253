using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows an interstitial ad between games and then loads the scene set by SetAfterAction; survives
/// scene loads.
/// </summary>
public class Admob : MonoBehaviour
{
    public static Admob instance;

    private static string interstitialAdUnitId = "interstitial";

    private InterstitialAd interstitial;
    private string afterActionScene;

    private void Awake()
    {
        MakeSingelton();
    }

    private void MakeSingelton()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    private void Start()
    {
        RequestInterstitial();
    }

    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialAdUnitId);
        interstitial.OnAdClosed += HandleOnAdClosed;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void SetAfterAction(string sceneName)
    {
        afterActionScene = sceneName;
    }

    /// <summary>
    /// Without an ad to show, or with ads removed, the scene loads at once.
    /// </summary>
    public void ShowInterstitial()
    {
        if (PlayerPrefsManager.IsAdsDisabled() || !interstitial.IsLoaded())
        {
            SceneManager.LoadScene(afterActionScene);
            return;
        }
        interstitial.Show();
    }

    private void HandleOnAdClosed(object sender, EventArgs args)
    {
        interstitial.Destroy();
        RequestInterstitial();
        SceneManager.LoadScene(afterActionScene);
    }
}
