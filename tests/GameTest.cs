using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, with nothing saved and the ranking server down, and drives
/// the project's own scenes and prefabs as the example host does.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.BuildScene = Scenes.Build;
        Engine.BuildPrefab = Prefabs.Build;
        Engine.Reset();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
    }

    /// <summary>The active object's component, or null.</summary>
    protected static T Find<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.name == name);
    }

    protected static void Click(string name, float x = 0, float y = 0)
    {
        Input.mousePosition = new Vector3(x + 8, y + 4.5f);
        Button button = Find<Button>(name);
        if (button.interactable) button.onClick.Invoke();
        Engine.Frame();
    }

    protected static void Mouse(bool held, float x, float y)
    {
        Input.mousePosition = new Vector3(x + 8, y + 4.5f);
        Input.mouseHeld = held;
        Engine.Frame();
    }

    protected static void Menu()
    {
        SceneManager.LoadScene("00_start");
        Engine.Run(0.1f);
    }

    /// <summary>Plays from the menu; the help is done unless asked otherwise.</summary>
    protected static GameplayManager Game(bool helpDone = true)
    {
        if (helpDone) PlayerPrefsManager.SetHelpDone();
        Menu();
        Click("PlayButton");
        Engine.Run(1.1f);
        return Object.FindObjectOfType<GameplayManager>();
    }

    /// <summary>Chooses the key on the buy panel, taps the field at x, y and presses OK.</summary>
    protected static GameObject Place(string key, float x, float y, bool ok = true)
    {
        Click(key);
        Click("TouchArea", x, y);
        // The newest object of that name: the buy button has it too.
        GameObject placed = Object.FindObjectsOfType<Transform>().Last(t => t.gameObject.name == key).gameObject;
        if (ok) Click("OK");
        return placed;
    }

    protected static GameObject Spawn(string key, float x, float y)
    {
        return Object.Instantiate((GameObject)Resources.Load("Prefabs/" + key), new Vector3(x, y), Quaternion.identity);
    }

    protected static float Health(Enemy enemy)
    {
        return (float)typeof(Enemy).GetField("healthPoints", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(enemy);
    }

    /// <summary>What the game prints while the action runs.</summary>
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Starts the ranking stand-in with these all-time and monthly scores.</summary>
    protected static WebApplication Ranking(params (string uid, string name, int score)[] scores)
    {
        WebApplication server = RankingServer.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
        server.StartAsync().Wait();
        HttpClient.DefaultProxy = new WebProxy(server.Urls.First());
        foreach (var (uid, name, score) in scores)
        {
            foreach (string table in new[] { "highscore", "month_score" })
            {
                WWWForm form = new WWWForm();
                form.AddField("uid", uid);
                form.AddField("name", name);
                form.AddField("score", score);
                Assert.Null(new WWW("http://tower-ranking.example/tower/db_set_" + table + ".php", form).error);
            }
        }
        return server;
    }
}
