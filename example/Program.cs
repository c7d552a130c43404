// The start: plays the engine's part. It registers the scenes, loads the title screen and runs
// frames on the commands it reads from stdin, one a line.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("TitleScreen");
        string line;
        // The loop ends when stdin runs out, because ReadLine then gives null, or once
        // Application.Quit has set QuitRequested.
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Only argument, format and index errors are caught: an unknown key or missing object,
            // a bad number, or a command short of words. Each prints its message and the next line
            // is read, while any other exception ends Main.
            try
            {
                Execute(line);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    /// <summary>Runs one command: press, hold, wait, touch, part, send or show.</summary>
    public static void Execute(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless and a blank line gives no
        // words, which FirstOrDefault turns into the null case.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "press":
                // ToArray parses every key name before any key is pressed, so one bad name presses
                // nothing. For example, "press LeftArrow Z" presses both keys, runs one frame and
                // then releases both.
                KeyCode[] keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
                foreach (KeyCode key in keys) Engine.Press(key);
                Engine.Frame();
                foreach (KeyCode key in keys) Engine.Release(key);
                break;
            case "hold":
                Engine.Press(Enum.Parse<KeyCode>(words[1]));
                Engine.Run(Seconds(words[2]));
                Engine.Release(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                Engine.Run(Seconds(words[1]));
                break;
            case "touch":
                Engine.Touch(Find(words[1]), Find(words[2]));
                break;
            case "part":
                Engine.Part(Find(words[1]), Find(words[2]));
                break;
            case "send":
                Find(words[1]).SendMessage(words[2]);
                break;
            case "show":
                // With a name, only that object is shown; with no name, each root of the scene is
                // shown.
                foreach (GameObject shown in words.Length > 1 ? new[] { Find(words[1]) } : Engine.Roots.ToArray())
                    Show(shown.transform, "");
                break;
            default:
                throw new ArgumentException("unknown command: " + words[0]);
        }
    }

    static float Seconds(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>A line for the object and each active one under it: path, position and what it shows.</summary>
    static void Show(Transform shown, string path)
    {
        // An inactive object is skipped along with everything under it, because the return comes
        // before the loop over children.
        if (!shown.gameObject.activeSelf) return;
        path += shown.gameObject.name;
        string line = $"{path} ({Number(shown.position.x)}, {Number(shown.position.y)})";
        TMP_Text text = shown.GetComponent<TMP_Text>();
        if (text != null) line += $" text \"{text.text}\" alpha {Number(text.color.a)}";
        Image image = shown.GetComponent<Image>();
        if (image != null) line += $" image fill {Number(image.fillAmount)} colour {Colour(image.color)}";
        SpriteRenderer sprite = shown.GetComponent<SpriteRenderer>();
        if (sprite != null) line += $" sprite {sprite.sprite?.name} colour {Colour(sprite.color)}" + (sprite.flipX ? " flipX" : "");
        Rigidbody2D body = shown.GetComponent<Rigidbody2D>();
        if (body != null) line += $" velocity ({Number(body.velocity.x)}, {Number(body.velocity.y)})";
        Console.WriteLine(line);
        // Children get the parent's path plus a slash, such as Title/Start.
        foreach (Transform child in shown) Show(child, path + "/");
    }

    static string Colour(Color c) => $"({Number(c.r)}, {Number(c.g)}, {Number(c.b)}, {Number(c.a)})";

    /// <summary>
    /// Numbers get at most two decimals, no trailing zeros and always a dot: 0.25 gives 0.25, 1
    /// gives 1 and 0.333 gives 0.33.
    /// </summary>
    static string Number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
}
