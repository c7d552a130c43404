// Stand-in for the Unity engine: the components, input, time, log and scene calls that the game
// uses. Physics bodies hold data only; sounds are printed as "sound: NAME".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }
    }

    /// <summary>
    /// Collider2D can be added directly in this stub; in Unity it is abstract and AddComponent
    /// fails.
    /// </summary>
    public class Collider2D : Component
    {
        public bool isTrigger { get; set; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>A sprite is one unit wide and tall, so the bounds are the transform's position and scale.</summary>
    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }

        public Bounds bounds => new Bounds(transform.position, transform.localScale);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float time { get; set; }
        public float volume { get; set; } = 1f;

        public void Play() => PlayOneShot(clip);

        /// <summary>
        /// Prints the clip's name instead of playing it. A null clip throws here, whereas Unity
        /// only logs an error.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal int frame;
        internal float wake;
    }

    public enum KeyCode { Space, Escape, UpArrow, DownArrow, RightArrow, LeftArrow, X, Z }

    /// <summary>Horizontal and Vertical come from the held arrow keys; Jump is Space and Menu is Escape.</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);

        /// <summary>
        /// Any name other than Jump reads Escape in this stub, whereas Unity throws for a button
        /// name not defined in its input settings.
        /// </summary>
        public static bool GetButtonDown(string button) => GetKeyDown(button == "Jump" ? KeyCode.Space : KeyCode.Escape);

        public static float GetAxisRaw(string axis) => axis == "Horizontal"
            ? Axis(KeyCode.LeftArrow, KeyCode.RightArrow)
            : Axis(KeyCode.DownArrow, KeyCode.UpArrow);

        /// <summary>
        /// This gives the raw value with no smoothing, whereas Unity's GetAxis eases towards it.
        /// </summary>
        public static float GetAxis(string axis) => GetAxisRaw(axis);

        static float Axis(KeyCode negative, KeyCode positive) => (Engine.IsHeld(positive) ? 1f : 0f) - (Engine.IsHeld(negative) ? 1f : 0f);
    }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
        public static float time => Engine.time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool QuitRequested { get; private set; }

        public static void Quit() => QuitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene replaces the current one at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color { get; set; } = Color.white;
        public float fillAmount { get; set; } = 1f;
    }

    public class HorizontalLayoutGroup : Component { }

    public class VerticalLayoutGroup : Component { }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class TextMeshProUGUI : TMP_Text { }
}
