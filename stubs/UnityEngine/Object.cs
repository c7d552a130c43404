// Stand-in for the Unity engine: objects, components and the transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // Equality stays by reference; only null checks change.
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.destroying.Add((GameObject)obj);

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.AllObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

        /// <summary>
        /// Clones a GameObject with its children and components at the scene's root. Fields that
        /// point into the original's tree point into the clone's tree.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be passed here, and the rotation argument is ignored. Unity
            // also accepts a component as the original and applies the rotation.
            var source = (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject clone = Clone(source, map);
            clone.name = source.name + "(Clone)";
            Vector3 shift = position - source.transform.position;
            foreach (Object copy in map.Values)
            {
                if (copy is Transform t) t.position = t.position + shift;
                for (System.Type type = copy.GetType(); copy is MonoBehaviour && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(copy) is Object target && map.TryGetValue(target, out Object inClone))
                            field.SetValue(copy, inClone);
                    }
                }
            }
            clone.activeSelf = false;
            Engine.Changing(clone, () =>
            {
                Engine.roots.Add(clone.transform);
                clone.activeSelf = source.activeSelf;
            });
            return (T)(Object)clone;
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name, false) { tag = source.tag, activeSelf = source.activeSelf };
            clone.transform.position = source.transform.position;
            clone.transform.localScale = source.transform.localScale;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component part in source.components.Skip(1))
            {
                var copy = (Component)part.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[part] = copy;
            }
            foreach (Transform child in source.transform)
            {
                GameObject childClone = Clone(child.gameObject, map);
                childClone.transform.parentTransform = clone.transform;
                clone.transform.children.Add(childClone.transform);
            }
            return clone;
        }
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) Engine.roots.Add(transform);
        }

        public void SetActive(bool value) => Engine.Changing(this, () => activeSelf = value);

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            // No Awake call follows, unlike Unity, which calls Awake on a new component of an
            // active object before OnEnable.
            Engine.Changing(this, () => components.Add(component));
            return component;
        }

        /// <summary>Calls the named method on every behaviour of this object while it is active.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            // A behaviour without the method is skipped in silence. Unity's SendMessage by default
            // logs an error when no receiver is found.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(behaviour, methodName, value);
        }

        /// <summary>The first active object of that name, or null.</summary>
        public static GameObject Find(string name) => Engine.AllObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.AllObjects().FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Inactive children are searched here too. Unity's GetComponentInChildren without
        /// arguments skips components on inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() => Engine.Tree(transform).SelectMany(o => o.components.OfType<T>()).FirstOrDefault();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set => Engine.Changing(gameObject, () => isEnabled = value);
        }

        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The coroutine starts even when the object is inactive, whereas Unity refuses and
            // logs an error.
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => Engine.coroutines.Remove(coroutine);

        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
    }

    /// <summary>Keeps the world position only; children are listed in the order they were added.</summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentTransform;
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public int childCount => children.Count;

        public Transform parent
        {
            get => parentTransform;
            set => Engine.Changing(gameObject, () =>
            {
                (parentTransform == null ? Engine.roots : parentTransform.children).Remove(this);
                parentTransform = value;
                (value == null ? Engine.roots : value.children).Add(this);
            });
        }

        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation) => position = position + translation;

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
