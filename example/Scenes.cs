// The game's scenes, built in code with the real components and each field set as the Unity
// inspector would set it. Sprites and clips are placeholders named after their use.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Each name maps to the method that builds that scene. Program starts with TitleScreen, and
    /// any later load must use one of these names.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("TitleScreen", TitleScreen);
        Engine.AddScene("SampleScene", SampleScene);
    }

    static void TitleScreen()
    {
        GameObject title = Make("Title");
        AudioSource bgm = Make("BGM").AddComponent<AudioSource>();
        Image fade = Picture("Fade", null, new Color(0f, 0f, 0f, 0f));
        GameObject settings = Make("SettingsMenu");
        // The settings menu starts off, and TitleScreenController receives it as settingsMenu.
        settings.SetActive(false);
        GameObject windowSizes = Make("WindowSizes", settings);
        // The first window size is drawn at full alpha and the other two at 0.25.
        Text("1280x720", windowSizes, "1280x720", new Color(0f, 0f, 0f, 1f));
        Text("1600x900", windowSizes, "1600x900", new Color(0f, 0f, 0f, 0.25f));
        Text("1920x1080", windowSizes, "1920x1080", new Color(0f, 0f, 0f, 0.25f));

        title.AddComponent<AudioSource>();
        TitleScreenController titleScreen = title.AddComponent<TitleScreenController>();
        titleScreen.menuItems = new[] { Text("Start", title, "Start", Color.white), Text("Quit", title, "Quit", Color.white), Text("Settings", title, "Settings", Color.white) };
        titleScreen.bgmSource = bgm;
        titleScreen.fadeOutImage = fade;
        titleScreen.moveSound = Clip("menu move");
        titleScreen.selectSound = Clip("menu select");
        titleScreen.settingsMenu = settings;

        SettingsMenuController settingsMenu = settings.AddComponent<SettingsMenuController>();
        settingsMenu.settingsMenu = settings;
        settingsMenu.windowSizes = windowSizes.AddComponent<VerticalLayoutGroup>();
        settingsMenu.titleScreenController = titleScreen;
        // The two controllers refer to each other, so this link can only be set after both
        // components exist.
        titleScreen.settingsMenuController = settingsMenu;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        var made = new GameObject(name);
        // Position is set before parenting. Unity's parent setter keeps world position, so x and y
        // stay world coordinates.
        made.transform.position = new Vector3(x, y, 0f);
        if (parent != null) made.transform.parent = parent.transform;
        return made;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text, Color color)
    {
        TextMeshProUGUI label = Make(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        label.color = color;
        return label;
    }

    static Image Picture(string name, GameObject parent, Color color)
    {
        Image image = Make(name, parent).AddComponent<Image>();
        image.color = color;
        return image;
    }

    static SpriteRenderer Art(string name, GameObject parent, float x, float y, string sprite)
    {
        SpriteRenderer renderer = Make(name, parent, x, y).AddComponent<SpriteRenderer>();
        // Each call makes a new Sprite named after its use, so two sprites with the same name are
        // still different objects.
        renderer.sprite = new Sprite { name = sprite };
        return renderer;
    }

    /// <summary>
    /// Likewise, each call gives a new clip, and only the name tells clips apart.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };
}
