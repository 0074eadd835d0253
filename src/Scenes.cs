/*
 * Builds the two scenes by name from scratch, as objects, components and wired fields. The start
 * scene holds the objects kept across scenes, the music and sound buttons, the ranking panel, the
 * remove-ads button and the play button. The game scene holds the castle, the spawn point, and the
 * buy, wave, help and game-over panels, with GameplayManager wired to them last. Any other scene
 * name builds nothing. The helpers at the end make named children, labels, pictures and buttons,
 * and set serialized fields by reflection; Prefabs uses them too.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes 00_start and 01_game in their plainest working form, built in code as the editor
/// would have saved them; the art is blank named placeholders.
/// </summary>
public static class Scenes
{
    public static void Build(string sceneName)
    {
        if (sceneName == "00_start")
        {
            BuildStart();
        }
        else if (sceneName == "01_game")
        {
            BuildGame();
        }
    }

    private static void BuildStart()
    {
        // Kept across scenes; copies made when the menu loads again destroy themselves.
        Make("GameManager").AddComponent<GameManager>();
        Make("Admob").AddComponent<Admob>();
        Make("Purchaser").AddComponent<Purchaser>();
        GameObject music = Make("MusicManager");
        // The AudioSource and its clip are added before MusicManager, because MusicManager's Awake
        // runs as it is added and looks the AudioSource up.
        music.AddComponent<AudioSource>().clip = Placeholder<AudioClip>("music");
        music.AddComponent<MusicManager>();

        GameObject canvas = Make("Canvas");
        // The slider is made first so it exists when it is wired into MusicButton's musicSlider
        // field.
        GameObject musicSlider = Make("MusicSlider", canvas);
        musicSlider.AddComponent<Slider>();
        musicSlider.AddComponent<MusicSlider>();
        Wire(UIButton("MusicButton", canvas).gameObject.AddComponent<MusicButton>(), "musicOnSprite", Placeholder<Sprite>("music_on"),
            "musicOffSprite", Placeholder<Sprite>("music_off"), "musicSlider", musicSlider);
        Wire(UIButton("SoundButton", canvas).gameObject.AddComponent<SoundButton>(), "soundOnSprite", Placeholder<Sprite>("sound_on"),
            "soundOffSprite", Placeholder<Sprite>("sound_off"));

        GameObject bestPlayers = Make("BestPlayersPanel", canvas);
        BestPlayersPanelManager panelManager = bestPlayers.AddComponent<BestPlayersPanelManager>();
        UIButton("Top100Button", bestPlayers, panelManager.ShowTop100);
        UIButton("TopMonth100Button", bestPlayers, panelManager.ShowTopMonth100);
        // One ItemToPopulate prefab is loaded once and shared by both rankings.
        GameObject item = (GameObject)Resources.Load("Prefabs/ItemToPopulate");
        GameObject top100 = Make("Top100", bestPlayers);
        top100.AddComponent<Text>();
        Wire(top100.AddComponent<top100ranking>(), "itemToPopulate", item, "loadingAnimation", Picture("Loading", top100, "loading"));
        GameObject topMonth100 = Make("TopMonth100", bestPlayers);
        topMonth100.AddComponent<Text>();
        Wire(topMonth100.AddComponent<topMonth100Ranking>(), "itemToPopulate", item, "loadingAnimation", Picture("Loading", topMonth100, "loading"));
        Wire(panelManager, "top100", top100, "topMonth100", topMonth100);

        // Purchaser.instance is read only when the button is clicked, not while the scene is
        // built.
        GameObject removeAds = UIButton("RemoveAdsButton", canvas, () => { Purchaser.instance.Buy_kProductIDConsumableRemoveAds1(); }).gameObject;
        removeAds.AddComponent<RemoveAdsButton>();
        Label("Price", removeAds, "").gameObject.AddComponent<PurchasePrive>();

        GameObject loadingPanel = Make("LoadingPanel", canvas);
        Label("LoadingText", loadingPanel, "Loading...");
        loadingPanel.AddComponent<LoadSceneAsync>();
        // The loading panel starts hidden. The play button starts a new game first and only then
        // shows the panel.
        loadingPanel.SetActive(false);
        UIButton("PlayButton", canvas, () =>
        {
            GameManager.Instance.StartNewGame();
            loadingPanel.SetActive(true);
        });
    }

    private static void BuildGame()
    {
        Make("LayerManager").AddComponent<LayerManager>();
        GameObject spawn = Make("SpawnPosition");
        spawn.AddComponent<SpawnPositon>();
        // The castle stands at (7, 0), inside the cells Enemy searches (|x| ≤ 9, |y| ≤ 5), so its
        // cell can be reached as a route goal.
        GameObject castle = Make("Castle", null, 7, 0);
        castle.AddComponent<SpriteRenderer>().sprite = Placeholder<Sprite>("castle");
        castle.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        Wire(castle.AddComponent<Castle>(), "healthPoints", 100f, "healthBarPlace", Make("HealthBarPlace", castle, 0, 1.5f).transform);

        GameObject canvas = Make("Canvas");
        UIButton("TouchArea", canvas).gameObject.AddComponent<TouchAndPlaceTower>();
        Label("MoneyText", canvas, "").gameObject.AddComponent<MoneyText>();
        Label("ScoreText", canvas, "").gameObject.AddComponent<ScoreText>();
        // A template: each wave shows a copy, which removes itself after the countdown.
        GameObject wavePanel = Make("WavePanel", canvas);
        Label("WaveNo", wavePanel, "").gameObject.AddComponent<DisplayWaveNo>();
        Label("WaveCountDown", wavePanel, "").gameObject.AddComponent<DisplayWaveCountDown>();
        // The template stays hidden; GameplayManager shows only the copies it makes.
        wavePanel.SetActive(false);
        GameObject buyPanel = Make("BuyPanel", canvas);
        // There is one buy button per BUY_PRICES key, named by the key, so "click KEY" in the
        // example host finds it.
        foreach (string key in Constans.BUY_PRICES.Keys)
        {
            Wire(UIButton(key, buyPanel).gameObject.AddComponent<BuildTowerButton>(), "buildingKey", key);
        }

        GameObject help = Make("HelpPanel", canvas);
        HelpPanelManager helpManager = help.AddComponent<HelpPanelManager>();
        GameObject page1 = Make("Page1", help);
        Label("Text", page1, "Choose a building or a spell on the buy panel, then tap the field.");
        UIButton("Next", page1, helpManager.Page1ToPage2);
        GameObject page2 = Make("Page2", help);
        Label("Text", page2, "Drag it into place; OK buys it, No takes it away.");
        UIButton("Back", page2, helpManager.Page2ToPage1);
        UIButton("Next", page2, helpManager.Page2ToPage3);
        GameObject page3 = Make("Page3", help);
        Label("Text", page3, "Tap a placed building to upgrade or sell it. Keep the enemies from the castle!");
        UIButton("Back", page3, helpManager.Page3ToPage2);
        UIButton("Close", help, helpManager.CloseHelpPanel);
        Wire(helpManager, "page1", page1, "page2", page2, "page3", page3);
        // The help panel starts hidden. GameplayManager.Start shows it and pauses the game while
        // the help is not yet done.
        help.SetActive(false);

        GameObject gameOver = Make("GameOverPanel", canvas);
        Label("GameOverText", gameOver, "GAME OVER");
        Text ranking = Label("Ranking", gameOver, "");
        GameObject nameField = Make("EnterNameField", gameOver);
        nameField.AddComponent<InputField>();
        Wire(UIButton("SaveNameButton", nameField).gameObject.AddComponent<SaveNameButton>(), "savedIco", Picture("SavedIco", nameField, "saved"));
        Wire(ranking.gameObject.AddComponent<GetRankingScores>(), "EnterNameField", nameField);
        UIButton("Restart", gameOver).gameObject.AddComponent<RestartGameButton>();
        UIButton("Menu", gameOver).gameObject.AddComponent<BackToMenuButton>();
        // The game-over panel stays hidden until GameplayManager sees that the castle is gone.
        gameOver.SetActive(false);

        // GameplayManager is made last, once every object its fields point to exists. Its Start
        // then begins the waves.
        Wire(Make("GameplayManager").AddComponent<GameplayManager>(), "castle", castle, "spawnPosition", spawn.transform,
            "wavePanel", wavePanel, "helpPanel", help, "gameOverPanel", gameOver);
    }

    internal static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject gameObject = new GameObject(name);
        // Passing false keeps the local position, and a null parent makes the object a scene root.
        gameObject.transform.SetParent(parent?.transform, false);
        gameObject.transform.localPosition = new Vector3(x, y);
        return gameObject;
    }

    /// <summary>
    /// Sets serialized fields by name, as the editor's inspector does: field, value, field, value...
    /// </summary>
    internal static T Wire<T>(T component, params object[] fieldsAndValues) where T : Component
    {
        // The values come in name, value pairs. An odd count runs past the end of the array. A
        // name that typeof(T) does not declare gives a null FieldInfo and throws. A value whose
        // type the field cannot take makes SetValue throw.
        for (int i = 0; i < fieldsAndValues.Length; i += 2)
        {
            // The lookup uses the static type T, so a private field declared on a base class is
            // not found.
            typeof(T).GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(component, fieldsAndValues[i + 1]);
        }
        return component;
    }

    internal static T Placeholder<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    internal static Text Label(string name, GameObject parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    internal static GameObject Picture(string name, GameObject parent, string sprite)
    {
        GameObject picture = Make(name, parent);
        picture.AddComponent<Image>().sprite = Placeholder<Sprite>(sprite);
        return picture;
    }

    internal static Button UIButton(string name, GameObject parent, UnityAction onClick = null)
    {
        GameObject gameObject = Make(name, parent);
        // Every button gets an Image, so Show lists it as an image with an empty sprite name.
        gameObject.AddComponent<Image>();
        Button button = gameObject.AddComponent<Button>();
        // The listener is optional. Most buttons get their behaviour from a component the caller
        // adds instead.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }
}
