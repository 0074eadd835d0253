/*
 * Plays whole games through the project's scenes and buy panel: each test opens a game with
 * Game(), moves time with Engine.Run or Engine.Frame, clicks objects by name, and reads back
 * money, score, health and UI text. The sums asserted are linked across tests, since an archer
 * costs 10 of the starting 20, and spells and upgrades are checked against what is left
 * afterwards. Health reads an enemy's private health by reflection, and Output captures the
 * console lines that show sound and ads.
 */
using System;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests : GameTest
{
    [Fact]
    public void AWaveCountsDownThenItsEnemyWalksFromTheLeftToTheCastleAndWearsItDown()
    {
        Game();
        Assert.Equal("WAVE 1", Find<Text>("WaveNo").text);
        Assert.Equal("5", Find<Text>("WaveCountDown").text);
        Engine.Run(5.1f);
        Assert.Equal("GET READY!", Find<Text>("WaveCountDown").text);
        // The first enemy must appear just inside the left edge, between x -9 and -8.5, once the
        // countdown ends.
        Assert.InRange(Object.FindObjectOfType<Enemy>().transform.position.x, -9, -8.5f);
        Engine.Run(12);
        // After 12 more seconds the enemy has reached the castle and done a little damage, so the
        // bar sits between 97 and 99.5 rather than full.
        Assert.InRange(Find<Slider>("HealthBar").value, 97, 99.5f);
    }

    [Fact]
    public void ABuildingIsRefusedWhileOverlappingThenDraggedClearPlacedAndCharged()
    {
        Game();
        // Tapping at 6, 0 overlaps something, so OK must not build: the money stays 20 and the
        // sprite turns translucent red.
        GameObject building = Place("building_archer", 6, 0, ok: false);
        Assert.NotNull(Find<Transform>("RangeRadius"));
        Click("OK");
        Assert.Equal(20, GameManager.Instance.Money);
        Assert.Equal(new Color(1, 0, 0, 0.6f), building.GetComponentInChildren<SpriteRenderer>().color);

        // Press on the building, drag it to 0, 2 and release; the extra frame lets the drop settle
        // before OK is pressed.
        Mouse(true, 6, 0);
        Mouse(true, 0, 2);
        Mouse(false, 0, 2);
        Engine.Frame();
        Click("OK");
        // Formatted strings are compared rather than exact floats, so tiny drift from the drag
        // does not fail the test.
        Assert.Equal(new Vector3(0, 2).ToString(), building.transform.position.ToString());
        Assert.Equal(10, GameManager.Instance.Money);
        Assert.True(building.GetComponent<DefenderBuilding>().IsBuildingActive);
        Assert.Null(Find<Transform>("RangeRadius"));
    }

    [Fact]
    public void ABuyIsRefusedWithoutTheMoneyAndNoRemovesTheBuildingFree()
    {
        GameplayManager gameplay = Game();
        // The magic building costs more than the starting 20, so its button does not enter placing
        // mode.
        Click("building_magic");
        Assert.False(gameplay.IsPlacingTowerMode);
        GameObject building = Place("building_archer", 0, 2, ok: false);
        // No removes the unconfirmed building and charges nothing, leaving the money at 20.
        Click("No");
        Assert.True(building == null);
        Assert.Equal(20, GameManager.Instance.Money);
        Assert.False(gameplay.IsPlacingTowerMode);

        GameManager.Instance.UpdateMoney(100);
        // Cancelling a spell with No must also leave placing mode.
        Place("spell_freeze", 0, 2, ok: false);
        Click("No");
        Assert.False(gameplay.IsPlacingTowerMode);
    }

    [Fact]
    public void EnemiesReRouteAroundAPlacedBuilding()
    {
        Game();
        GameManager.Instance.UpdateMoney(100);
        Enemy enemy = Spawn("enemy_16", -9, 0).GetComponent<Enemy>();
        Engine.Frame();
        Place("building_support_attack", -2, 0);
        bool crossed = false;
        // The enemy walks from -9, 0 toward the right, and the building sits on its straight path
        // at -2, 0. It counts as crossing if it ever comes within 0.5 of that spot on both axes,
        // and it must still end up past x 0.
        for (int i = 0; i < 450; i++)
        {
            Engine.Frame();
            crossed |= Math.Abs(enemy.transform.position.x + 2) < 0.5f && Math.Abs(enemy.transform.position.y) < 0.5f;
        }
        Assert.False(crossed);
        Assert.True(enemy.transform.position.x > 0);
    }

    [Fact]
    public void APlacedTowerKillsTheEnemyForMoneyAndScoreSilentlyWhileSoundIsOff()
    {
        GameplayManager gameplay = Game();
        PlayerPrefsManager.SetSoundState(0);
        Place("building_archer", -6, 1);
        Assert.DoesNotContain("[sound] shot", Output(() => Engine.Run(12)));
        // 20 minus the archer's 10 leaves 10, so the kill paid 4; the score is 4, and by now the
        // game is on wave 2.
        Assert.Equal(14, GameManager.Instance.Money);
        Assert.Equal(4, GameManager.Instance.Score);
        Assert.Equal(2, gameplay.WaveNo);

        PlayerPrefsManager.SetSoundState(1);
        // Turning sound back on brings the shot line back, proving that the silence came from the
        // setting.
        Assert.Contains("[sound] shot", Output(() => Engine.Run(8)));
    }

    [Fact]
    public void ASupportBuildingRaisesThePowerOfBulletsFiredNearIt()
    {
        Game();
        GameManager.Instance.UpdateMoney(100);
        Enemy enemy = Spawn("enemy_16", 2, 3).GetComponent<Enemy>();
        // Fires one bullet from 0, 3 at the enemy 2 units away and returns how much health that
        // single hit took off after a second.
        float Hit()
        {
            float before = Health(enemy);
            Spawn("bullet_1", 0, 3).GetComponent<Bullet>().SetTarget(enemy.gameObject);
            Engine.Run(1);
            return before - Health(enemy);
        }
        Assert.Equal(1, Hit(), 3);
        Place("building_support_attack", 0, 1);
        // The same shot near the support building does 1.2 instead of 1, which is 20% more,
        // checked to three decimals.
        Assert.Equal(1.2f, Hit(), 3);
    }

    [Fact]
    public void UpgradeChargesTheNextLevelUpToLevelThreeAndSellRefundsHalf()
    {
        Game();
        GameObject tower = Place("building_archer", 0, 2);
        DefenderBuilding building = tower.GetComponent<DefenderBuilding>();
        void Menu(string button)
        {
            Mouse(true, 0, 2);
            Mouse(false, 0, 2);
            Click(button);
        }
        // With only 10 left after building, the first upgrade is refused and the level stays One.
        Menu("Upgrade");
        Assert.Equal(BuildingLevel.One, building.buildingLevel);
        Assert.Equal(10, GameManager.Instance.Money);

        GameManager.Instance.UpdateMoney(100);
        // From 110, the upgrade to Two takes 30 and the one to Three takes 50; the third press at
        // level Three charges nothing, leaving 30.
        Menu("Upgrade");
        Menu("Upgrade");
        Menu("Upgrade");
        Assert.Equal(BuildingLevel.Three, building.buildingLevel);
        Assert.Equal(110 - 30 - 50, GameManager.Instance.Money);
        Menu("Sell");
        // Selling adds 25 to the 30 and destroys the tower.
        Assert.Equal(30 + 25, GameManager.Instance.Money);
        Assert.True(tower == null);
    }

    [Fact]
    public void ASpellIsChargedColouredActiveForItsTimeAndItsButtonCoolsDown()
    {
        Game();
        GameManager.Instance.UpdateMoney(100);
        GameObject spell = Place("spell_freeze", 0, 2);
        // 20 plus 100 is 120, and the spell takes 50 of it.
        Assert.Equal(70, GameManager.Instance.Money);
        // Color32 channels are bytes, so they become Color values divided by 255 before the
        // comparison.
        Assert.Equal((Color)new Color32(0, 138, 255, 60), spell.GetComponentInChildren<SpriteRenderer>().color);
        Assert.False(Find<Button>("spell_freeze").interactable);
        // The spell object lasts a little under 30.1 seconds, while the button stays locked until
        // between 119.1 and 120.1 seconds after the spell was cast.
        Engine.Run(30.1f);
        Assert.True(spell == null);
        Engine.Run(89);
        Assert.False(Find<Button>("spell_freeze").interactable);
        Engine.Run(1);
        Assert.True(Find<Button>("spell_freeze").interactable);
    }

    [Fact]
    public void InsideActiveSpellsFreezeSlowsFireBurnsAndDecreaseDefenceHardensHits()
    {
        Game();
        GameManager.Instance.UpdateMoney(200);
        Enemy Inside(string spellKey, float x)
        {
            Place(spellKey, x, 3);
            return Spawn("enemy_16", x, 3).GetComponent<Enemy>();
        }
        // Each spell is placed at y 3, with x -5, 0 and 5 far enough apart for each enemy to stand
        // in one spell only.
        Enemy frozen = Inside("spell_freeze", -5), burning = Inside("spell_fire_attack", 0), weakened = Inside("spell_decrease_defence", 5);
        Engine.Frame();
        Vector2 start = frozen.transform.position;
        float health = Health(burning);
        Engine.Run(1);
        // Over one second the frozen enemy covers 0.85 times 0.5, checked to two decimals.
        Assert.Equal(0.85f * 0.5f, Vector2.Distance(start, frozen.transform.position), 2);
        // Burning takes about 48 health in a second, compared after rounding to whole numbers.
        Assert.Equal(health - 48, Health(burning), 0);
        Spawn("bullet_1", 5, 1).GetComponent<Bullet>().SetTarget(weakened.gameObject);
        Engine.Run(0.5f);
        // The weakened enemy, which starts at 480, loses 1.5 to a bullet that does 1 elsewhere, so
        // hits against it are half as strong again.
        Assert.Equal(480 - 1.5f, Health(weakened), 3);
    }

    [Fact]
    public void HelpShowsPausedOnTheFirstGameOnlyPagesAndResumesOnClose()
    {
        Game(helpDone: false);
        // The help shows only on a first game, and it stops time while it is open.
        Assert.Equal(0, Time.timeScale);
        foreach (var (button, page) in new[] { ("Next", "Page2"), ("Next", "Page3"), ("Back", "Page2"), ("Back", "Page1") })
        {
            Click(button);
            Assert.NotNull(Find<Transform>(page));
        }
        Click("Close");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find<Transform>("HelpPanel"));

        // Reloading the game scene after the help was closed must neither show it again nor pause.
        SceneManager.LoadScene("01_game");
        Engine.Frame();
        Assert.Null(Find<Transform>("HelpPanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheCastlesFallShowsThisMonthsRankingAndSavesACleanedName()
    {
        using WebApplication server = Ranking(("other", "Ann", 70));
        Game();
        GameManager.Instance.UpdateScore(9);
        Object.FindObjectOfType<Castle>().TakeDamage(100);
        Engine.Run(0.2f);
        Assert.True(GameManager.Instance.IsGameOver);
        Text ranking = Find<Text>("Ranking");
        // The player's own row is wrapped in yellow rich-text tags and uses the name "Player"
        // until a name is saved.
        Assert.Equal("1. Ann: 70\n<color=yellow>2. Player: 9</color>", ranking.text);

        Find<InputField>("EnterNameField").text = "";
        Click("SaveNameButton");
        Assert.Equal("", PlayerPrefsManager.GetPlayerName());
        Find<InputField>("EnterNameField").text = "Bob #1 the builder of towers";
        Click("SaveNameButton");
        Engine.Run(0.1f);
        // The saved name has lost its # and stops after 20 characters, and the ranking row updates
        // to it.
        Assert.Equal("Bob 1 the builder of", PlayerPrefsManager.GetPlayerName());
        Assert.Equal("1. Ann: 70\n<color=yellow>2. Bob 1 the builder of: 9</color>", ranking.text);
        Assert.Equal(9, PlayerPrefsManager.GetBestScore());
    }

    [Fact]
    public void RestartGoesThroughTheAdToANewGameAndMenuOpensTheMenuWithoutAdsOnceRemoved()
    {
        Game();
        GameManager.Instance.UpdateScore(8);
        Object.FindObjectOfType<Castle>().TakeDamage(100);
        Engine.Run(0.1f);
        // Restart goes through an interstitial ad, then resets the money, score and wave.
        Assert.Contains("[ad] interstitial shown", Output(() => Click("Restart")));
        Assert.Equal(20, GameManager.Instance.Money);
        Assert.Equal(0, GameManager.Instance.Score);
        Assert.Equal("WAVE 1", Find<Text>("WaveNo").text);

        PlayerPrefsManager.DisableAds();
        Object.FindObjectOfType<Castle>().TakeDamage(100);
        Engine.Run(0.1f);
        // With ads disabled, Menu prints no ad line and opens the start scene.
        Assert.DoesNotContain("[ad]", Output(() => Click("Menu")));
        Assert.NotNull(Find<Button>("PlayButton"));
    }
}
