using System;
using UnityEngine;

/// <summary>
/// The saved player settings and records, each under its own PlayerPrefs key.
/// </summary>
public static class PlayerPrefsManager
{
    private static string PLAYER_ID = "player_id";
    private static string PLAYER_NAME = "player_name";
    private static string BEST_SCORE = "best_score";
    private static string SOUND_STATE = "sound_state";
    private static string MUSIC_STATE = "music_state";
    private static string HELP_DONE = "help_done";
    private static string ADS_DISABLED = "ads_disabled";

    /// <summary>
    /// Made at random on the first call and saved, so the ranking server knows the player by it.
    /// </summary>
    public static string GetPlayerID()
    {
        if (!PlayerPrefs.HasKey(PLAYER_ID))
        {
            PlayerPrefs.SetString(PLAYER_ID, Guid.NewGuid().ToString("N"));
        }
        return PlayerPrefs.GetString(PLAYER_ID);
    }

    public static string GetPlayerName()
    {
        return PlayerPrefs.GetString(PLAYER_NAME, "");
    }

    public static void SetPlayerName(string name)
    {
        PlayerPrefs.SetString(PLAYER_NAME, name);
    }

    public static int GetBestScore()
    {
        return PlayerPrefs.GetInt(BEST_SCORE, 0);
    }

    /// <summary>
    /// Keeps the higher of the saved and the given score.
    /// </summary>
    public static void SetBestScore(int score)
    {
        if (score > GetBestScore())
        {
            PlayerPrefs.SetInt(BEST_SCORE, score);
        }
    }

    /// <summary>
    /// 1 is on, 0 off.
    /// </summary>
    public static int GetSoundState()
    {
        return PlayerPrefs.GetInt(SOUND_STATE, 1);
    }

    public static void SetSoundState(int state)
    {
        PlayerPrefs.SetInt(SOUND_STATE, state);
    }

    /// <summary>
    /// The music volume from 0 to 1.
    /// </summary>
    public static float GetMusicState()
    {
        return PlayerPrefs.GetFloat(MUSIC_STATE, 1);
    }

    public static void SetMusicState(float volume)
    {
        PlayerPrefs.SetFloat(MUSIC_STATE, volume);
    }

    public static void SetHelpDone()
    {
        PlayerPrefs.SetInt(HELP_DONE, 1);
    }

    public static bool IsHelpDone()
    {
        return PlayerPrefs.GetInt(HELP_DONE, 0) == 1;
    }

    public static void DisableAds()
    {
        PlayerPrefs.SetInt(ADS_DISABLED, 1);
    }

    public static bool IsAdsDisabled()
    {
        return PlayerPrefs.GetInt(ADS_DISABLED, 0) == 1;
    }
}
