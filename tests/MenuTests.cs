/*
 * Drives the start menu scene: the music and sound buttons, both ranking lists fetched from a
 * local ranking server or failing with it down, the remove-ads store and the Play button. It also
 * checks the saved best score and player ID directly. Each test that needs the menu calls Menu(),
 * clicks by object name, and asserts on the saved preferences and on the widgets that are found.
 */
using System.Linq;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
    [Fact]
    public void TheMusicButtonShowsTheSliderThatSetsAndSavesTheVolume()
    {
        Menu();
        Click("MusicButton");
        // Setting the value raises onValueChanged, which saves the volume and swaps the button
        // sprite; the frame lets the music source pick it up.
        Find<Slider>("MusicSlider").value = 0;
        Engine.Frame();
        Assert.Equal(0, PlayerPrefsManager.GetMusicState());
        Assert.Equal(0, Object.FindObjectOfType<MusicManager>().GetComponent<AudioSource>().volume);
        Assert.Equal("music_off", Find<Image>("MusicButton").sprite.name);
        Click("MusicButton");
        Assert.Null(Find<Slider>("MusicSlider"));
    }

    [Fact]
    public void TheSoundButtonTogglesTheSavedStateAndItsSprite()
    {
        Menu();
        // Starting from sound on, each click flips the saved state and the sprite.
        Click("SoundButton");
        Assert.Equal(0, PlayerPrefsManager.GetSoundState());
        Assert.Equal("sound_off", Find<Image>("SoundButton").sprite.name);
        Click("SoundButton");
        Assert.Equal(1, PlayerPrefsManager.GetSoundState());
        Assert.Equal("sound_on", Find<Image>("SoundButton").sprite.name);
    }

    [Fact]
    public void BothRankingListsShowThePostedScoresWithThePlayersOwnRowYellow()
    {
        using WebApplication server = Ranking(("other", "Ann", 70), (PlayerPrefsManager.GetPlayerID(), "Me", 40));
        Menu();
        ItemToPopulate[] rows = Find<Transform>("TopMonth100").GetComponentsInChildren<ItemToPopulate>();
        // Rows read as place, name and score; the row whose uid matches this device's player ID is
        // coloured yellow, and the others stay white.
        Assert.Equal(new[] { "1 Ann 70", "2 Me 40" }, rows.Select(r => r.place.text + " " + r.playerName.text + " " + r.score.text));
        Assert.Equal(Color.white, rows[0].playerName.color);
        Assert.Equal(new Color(1, 1, 0), rows[1].playerName.color);

        // The all-time list replaces the monthly one and holds the same two posted scores.
        Click("Top100Button");
        Engine.Frame();
        Assert.Null(Find<Transform>("TopMonth100"));
        Assert.Equal(2, Find<Transform>("Top100").GetComponentsInChildren<ItemToPopulate>().Length);
    }

    [Fact]
    public void TheRankingShowsTheErrorWhileTheServerIsDown()
    {
        Menu();
        // The test base points HTTP at an unused local port, so the download fails and the error
        // replaces the list while the loading image goes away.
        Assert.Equal("Download error.... Check your internet connection!", Find<Text>("TopMonth100").text);
        Assert.Null(Find<Image>("Loading"));
    }

    [Fact]
    public void TheStoreDeclinesRemoveAdsAndOnlyACompletedPurchaseDisablesAdsAndReloadsTheMenu()
    {
        Menu();
        // Without a store the price shows "-", and the remove-ads button changes nothing.
        Assert.Equal("-", Find<Text>("Price").text);
        Click("RemoveAdsButton");
        Assert.False(PlayerPrefsManager.IsAdsDisabled());

        GameObject canvas = GameObject.Find("Canvas");
        Product product = new Product { definition = new ProductDefinition { id = Purchaser.kProductIDConsumableRemoveAds1 } };
        // Only a completed purchase of the remove-ads product disables ads and reloads the menu,
        // which destroys the old canvas.
        Purchaser.instance.ProcessPurchase(new PurchaseEventArgs(product));
        Assert.True(PlayerPrefsManager.IsAdsDisabled());
        Assert.True(canvas == null);
        Assert.NotNull(Find<Button>("PlayButton"));
    }

    [Fact]
    public void PlayResetsTheGameAndOpensTheGameSceneAfterASecond()
    {
        Menu();
        GameManager.Instance.UpdateMoney(5);
        Click("PlayButton");
        // Play resets the money at once, but the game scene only appears between 0.9 and 1.1
        // seconds later.
        Assert.Equal(20, GameManager.Instance.Money);
        Assert.NotNull(Find<Text>("LoadingText"));
        Engine.Run(0.9f);
        Assert.Null(Object.FindObjectOfType<GameplayManager>());
        Engine.Run(0.2f);
        Assert.NotNull(Object.FindObjectOfType<GameplayManager>());
    }

    [Fact]
    public void TheBestScoreKeepsTheHigherAndThePlayerIdStaysOnceMade()
    {
        PlayerPrefsManager.SetBestScore(30);
        // A lower score does not replace the saved best, and the player ID, once made, reads the
        // same again.
        PlayerPrefsManager.SetBestScore(10);
        Assert.Equal(30, PlayerPrefsManager.GetBestScore());
        Assert.Equal(PlayerPrefsManager.GetPlayerID(), PlayerPrefsManager.GetPlayerID());
    }
}
