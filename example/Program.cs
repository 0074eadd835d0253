// The example host: does the engine's part of starting the game (its scenes, prefabs and frames) and
// passes it the commands typed on standard input, one a line. README.md lists them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Both builders are set before the first LoadScene, and the prefab builder takes the same
// "Prefabs/..." paths that the game's Resources.Load calls pass.
Engine.BuildScene = Scenes.Build;
Engine.BuildPrefab = Prefabs.Build;
SceneManager.LoadScene("00_start");
// One frame runs before any command is read, so the start scene has had a frame before the first
// command.
Engine.Frame();

// The loop reads until standard input ends, when ReadLine returns null. A blank or space-only line
// is skipped without an echo.
for (string line; (line = Console.ReadLine()) != null;)
{
    // Runs of spaces split as one, so "click  PlayButton" gives ["click", "PlayButton"].
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    Console.WriteLine("> " + line);
    try
    {
        // Every command but show and wait takes one frame, as a tap or a key would.
        Command(line, words);
        if (words[0] != "show" && words[0] != "wait") Engine.Frame();
    }
    catch (Exception e)
    {
        // A failing command prints only its message, and the loop goes on. That covers an unknown
        // command, a missing name, a missing word or a bad number. No frame runs then, because
        // Frame comes after Command inside the try.
        Console.WriteLine(e.Message);
    }
}

static void Command(string line, string[] words)
{
    // Parsing uses the invariant culture, so "0.5" reads the same under any locale.
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    // The typed x and y are shifted by 8 and 4.5: "press 0 0" puts the mouse at (8, 4.5).
    void Mouse(int i) => Input.mousePosition = new Vector3(Number(i) + 8, Number(i + 1) + 4.5f);
    // Find returns the first component of type T whose object is named words[1] and passes usable.
    // If there is none, it throws "no active NAME".
    T Find<T>(Func<T, bool> usable) where T : Component => UnityEngine.Object.FindObjectsOfType<T>()
        .FirstOrDefault(c => c.gameObject.name == words[1] && usable(c)) ?? throw new ArgumentException("no active " + words[1]);
    switch (words[0])
    {
        case "click":
            // "click NAME X Y" has four words, so the mouse moves first. "click NAME X" has three,
            // so the mouse stays where it is.
            if (words.Length > 3) Mouse(2);
            // Only an interactable button counts, so a buy button that is cooling down gives "no
            // active".
            Find<Button>(b => b.interactable).onClick.Invoke();
            break;
        case "press":
        case "move":
        case "release":
            // The coordinates are optional, so a bare "release" keeps the last position.
            if (words.Length > 2) Mouse(1);
            // press sets mouseHeld true and release sets it false. move leaves it as it is.
            if (words[0] != "move") Input.mouseHeld = words[0] == "press";
            break;
        case "type":
            // The text is everything after the first place the name appears in the line, trimmed:
            // "type EnterNameField hello world" gives "hello world".
            Find<InputField>(f => true).text = line.Substring(line.IndexOf(words[1]) + words[1].Length).Trim();
            break;
        case "slide":
            Find<Slider>(s => true).value = Number(2);
            break;
        case "wait":
            Engine.Run(Number(1));
            break;
        case "show":
            foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Show(root, 0);
            break;
        default:
            throw new ArgumentException("commands: click NAME [X Y], press X Y, move X Y, release, type NAME TEXT, slide NAME VALUE, wait SECONDS, show");
    }
}

// Prints an active object's texts, slider, field, images and sprites, then its children indented.
static void Show(Transform transform, int depth)
{
    // An inactive object is skipped together with all of its children.
    if (!transform.gameObject.activeSelf) return;
    string shown = string.Concat(
        transform.GetComponent<Text>() is Text text ? " \"" + text.text + "\"" + Tint(text.color) : "",
        transform.GetComponent<Slider>() is Slider slider ? " slider " + slider.value.ToString("F2") + "/" + slider.maxValue.ToString("F2") : "",
        transform.GetComponent<InputField>() is InputField field ? " field \"" + field.text + "\"" : "",
        transform.GetComponent<Image>() is Image image ? " image " + image.sprite?.name + Tint(image.color) : "",
        transform.GetComponent<Button>() is Button button ? (button.interactable ? " [button]" : " [button, not interactable]") : "",
        transform.GetComponent<SpriteRenderer>() is SpriteRenderer sprite ? " sprite " + sprite.sprite?.name + " at " + transform.position + Tint(sprite.color) : "");
    // Each level of depth indents two more spaces.
    Console.WriteLine(new string(' ', depth * 2) + transform.gameObject.name + shown);
    for (int i = 0; i < transform.childCount; i++) Show(transform.GetChild(i), depth + 1);
}

static string Tint(Color color)
{
    // White prints nothing, so only marked colours show, such as the green of a chosen buy button.
    return color.Equals(Color.white) ? "" : " " + color;
}
