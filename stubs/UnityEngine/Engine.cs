// Stand-in for the Unity engine: the host side that loads scenes, feeds keys, reports contacts
// between objects and runs frames. No rendering and no physics simulation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float FrameTime = 1f / 60f;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(GameObject a, GameObject b, bool trigger)> contacts = new List<(GameObject, GameObject, bool)>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static int frame;
        internal static float time;
        internal static string sceneToLoad;

        public static string SceneName { get; private set; }
        public static IEnumerable<GameObject> Roots => roots.Select(t => t.gameObject);

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Replaces the current scene with a new one from its builder.</summary>
        public static void LoadScene(string name)
        {
            roots.Clear();
            destroying.Clear();
            coroutines.Clear();
            invokes.Clear();
            contacts.Clear();
            SceneName = name;
            scenes[name]();
        }

        /// <summary>The key counts as down in the next frame and as held until released.</summary>
        public static void Press(KeyCode key)
        {
            held.Add(key);
            pressed.Add(key);
        }

        public static void Release(KeyCode key) => held.Remove(key);

        internal static bool IsHeld(KeyCode key) => held.Contains(key);

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            frame++;
            time = (float)(frame / 60.0);
            down = new HashSet<KeyCode>(pressed);
            pressed.Clear();
            // Only trigger contacts get a per-frame stay message here. This stub never sends
            // OnCollisionStay2D, whereas Unity sends it while two colliders keep touching.
            foreach (var contact in contacts.Where(c => c.trigger).ToList())
                Message(contact.a, contact.b, "OnTriggerStay2D", true);

            List<MonoBehaviour> listed = AllObjects().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.isActiveAndEnabled).ToList();
            foreach (MonoBehaviour behaviour in listed.Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in listed.Where(b => b.isActiveAndEnabled).ToList())
                Call(behaviour, "Update");
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && coroutine.frame < frame && time >= coroutine.wake - 1e-4f)
                    Step(coroutine);
            }
            foreach (var due in invokes.Where(i => i.due <= time + 1e-4f).ToList())
            {
                invokes.Remove(due);
                Call(due.owner, due.method);
            }
            foreach (MonoBehaviour behaviour in listed.Where(b => b.isActiveAndEnabled).ToList())
                Call(behaviour, "LateUpdate");

            foreach (GameObject gone in destroying.Where(o => !o.destroyed).ToList())
            {
                (gone.transform.parent == null ? roots : gone.transform.parent.children).Remove(gone.transform);
                foreach (GameObject part in Tree(gone.transform))
                {
                    part.destroyed = true;
                    part.components.ForEach(c => c.destroyed = true);
                }
            }
            destroying.Clear();
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            contacts.RemoveAll(c => c.a.destroyed || c.b.destroyed);
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        /// <summary>
        /// A contact begins: a trigger contact if either collider is a trigger, else a collision.
        /// </summary>
        public static void Touch(GameObject a, GameObject b)
        {
            bool trigger = IsTrigger(a, b);
            contacts.Add((a, b, trigger));
            Message(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger);
        }

        public static void Part(GameObject a, GameObject b)
        {
            bool trigger = IsTrigger(a, b);
            contacts.RemoveAll(c => c.a == a && c.b == b || c.a == b && c.b == a);
            Message(a, b, trigger ? "OnTriggerExit2D" : "OnCollisionExit2D", trigger);
        }

        static bool IsTrigger(GameObject a, GameObject b) => a.GetComponent<Collider2D>().isTrigger || b.GetComponent<Collider2D>().isTrigger;

        static void Message(GameObject a, GameObject b, string method, bool trigger)
        {
            // The Collision2D passed on is given only the other object, while a Unity Collision2D
            // also carries contact points and relative velocity.
            a.SendMessage(method, trigger ? b.GetComponent<Collider2D>() : new Collision2D { gameObject = b });
            b.SendMessage(method, trigger ? a.GetComponent<Collider2D>() : new Collision2D { gameObject = a });
        }

        internal static IEnumerable<GameObject> AllObjects() => roots.ToList().SelectMany(Tree);

        internal static IEnumerable<GameObject> Tree(Transform top) => new[] { top.gameObject }.Concat(top.children.ToList().SelectMany(Tree));

        /// <summary>
        /// Sends OnEnable and OnDisable to the behaviours under root whose state the change turns, and
        /// stops the coroutines of objects it deactivates.
        /// </summary>
        internal static void Changing(GameObject root, Action change)
        {
            List<MonoBehaviour> Live() => Tree(root.transform).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.isActiveAndEnabled).ToList();
            List<MonoBehaviour> before = Live();
            change();
            List<MonoBehaviour> after = Live();
            foreach (MonoBehaviour behaviour in before.Except(after)) Call(behaviour, "OnDisable");
            foreach (MonoBehaviour behaviour in after.Except(before)) Call(behaviour, "OnEnable");
            coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        /// <summary>Calls a message by name, private ones included, as Unity does.</summary>
        internal static void Call(MonoBehaviour target, string method, object value = null)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null) return;
            try
            {
                info.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.frame = frame;
            // Any yield other than WaitForSeconds resumes on the next frame here. Yielding another
            // coroutine or enumerator therefore does not wait for it to finish, as it does in
            // Unity.
            coroutine.wake = time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }
    }
}
