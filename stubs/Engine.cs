// Stand-in for the Unity engine: only the members that src/ calls. It does no rendering, physics
// or audio; what a player would see or hear is printed as one line (see Host.Print).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Host.Print(obj.name + " removed");
            // Only a GameObject works here: the cast fails for a component, whereas Unity's
            // Destroy also removes a single component.
            Host.doomed.Add((GameObject)obj);
        }

        /// <summary>Copies the object into the scene and wakes the copy at once.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            // The copy keeps the original's name, unlike Unity, which appends (Clone).
            GameObject copy = original.Copy(null);
            Host.Wake(copy.Tree().ToList());
            return copy;
        }

        public static T FindObjectOfType<T>()
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>()
        {
            return Host.Active().SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        /// <summary>Host side: a new object belongs to the scene being built.</summary>
        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            transform.SetParent(parent?.transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            Host.Print(name + (value ? " shown" : " hidden"));
            if (Host.building || was == activeInHierarchy) return;
            if (value) Host.Wake(Tree().ToList());
            else foreach (MonoBehaviour mb in Tree().Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.enabled)) Host.Call(mb, "OnDisable");
        }

        /// <summary>Host side, as the editor adds a component.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            // The Transform is not in the component list, so GetComponent<Transform>() gives null
            // here, unlike Unity.
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity also reads a name containing '/' as a path
            // through the hierarchy.
            return Host.Active().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Host.Active().Where(g => g.tag == tag).ToArray();
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.ToList().SelectMany(t => t.gameObject.Tree()));
        }

        internal GameObject Copy(GameObject parent)
        {
            GameObject copy = new GameObject(name, parent) { tag = tag, active = active };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            foreach (Component c in components)
            {
                Component k = c.Clone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            foreach (Transform child in transform.children) child.gameObject.Copy(copy);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name => gameObject.name;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        internal Component Clone() => (Component)MemberwiseClone();
    }

    /// <summary>Positions add up along the parents; rotation is kept as euler angles and does not
    /// turn the children's positions.</summary>
    public class Transform : Component
    {
        public Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        Vector3 euler;

        public Vector3 localEulerAngles
        {
            get => euler;
            set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            get => parent == null ? euler : Wrapped(parent.eulerAngles + euler);
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }

        public void Rotate(float x, float y, float z)
        {
            localEulerAngles = euler + new Vector3(x, y, z);
        }

        /// <summary>About a vertical axis only, the one src/ turns about.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            double r = angle * Math.PI / 180;
            Vector3 d = position - point;
            position = point + new Vector3((float)(d.x * Math.Cos(r) + d.z * Math.Sin(r)), d.y, (float)(d.z * Math.Cos(r) - d.x * Math.Sin(r)));
            eulerAngles = eulerAngles + new Vector3(0, angle, 0);
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
            eulerAngles = new Vector3((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        static float Wrap(float a) => (a % 360 + 360) % 360;
        static Vector3 Wrapped(Vector3 v) => new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z));
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 zero => new Vector3(0, 0, 0);

        public void Set(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (value == on) return;
                on = value;
                Host.Print($"{name} {GetType().Name} {(value ? "on" : "off")}");
                if (this is MonoBehaviour mb && !Host.building && gameObject.activeInHierarchy) Host.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartRoutine(gameObject, routine, this);
        }

        /// <summary>Stops the routines this behaviour started.</summary>
        public void StopAllCoroutines()
        {
            Host.StopRoutines(this);
        }
    }

    public class Coroutine
    {
        internal GameObject owner;
        internal MonoBehaviour behaviour;
        internal IEnumerator routine;
        internal double until;
        internal bool endOfFrame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class Collider : Behaviour { }
    public class Renderer : Behaviour { }
    public class Light : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float vol = 1, blend;
        public float volume { get => vol; set => vol = Math.Clamp(value, 0, 1); }
        public float spatialBlend { get => blend; set => blend = Math.Clamp(value, 0, 1); }

        public void Play()
        {
            Host.Print($"{name} sound {clip?.name}");
        }

        /// <summary>Nothing plays on after the printed line, so there is nothing to stop.</summary>
        public void Stop() { }
    }

    public class Animator : Behaviour
    {
        /// <summary>Host side: the animation events of each state (method sent to this object after
        /// time seconds), as the clips made in the editor hold them.</summary>
        public List<(string state, float time, string method)> events = new List<(string, float, string)>();

        public void Play(string state, int layer = -1)
        {
            Host.Print($"{name} animation {state}");
            foreach (var e in events.Where(e => e.state == state)) Host.StartRoutine(gameObject, Host.After(e.time, () => Host.Send(gameObject, e.method)));
        }

        public void SetTrigger(string trigger)
        {
            // Only prints: unlike Unity, no trigger parameter is set, and no state change or event
            // follows.
            Host.Print($"{name} animation {trigger}");
        }
    }

    public class Animation : Behaviour
    {
        public void Play()
        {
            Host.Print($"{name} animation");
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print(message.ToString());
    }

    public static class Application
    {
        /// <summary>
        /// Prints the link instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Host.Print("link " + url);
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Text assets only, from Resources/ beside the program.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // A missing file throws here, whereas Unity's Resources.Load returns null.
            return (T)(Object)new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt")) };
        }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class HideInInspector : Attribute { }
    /// <summary>
    /// These attributes do nothing here; in Unity, RequireComponent makes AddComponent add the
    /// named component too.
    /// </summary>
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (Action call in listeners.ToList()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string value;

        public string text
        {
            get => value;
            set { this.value = value; Host.Print($"{name} text: {value}"); }
        }
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is built and woken at once, whereas Unity loads it in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Host.Load(sceneName);
    }
}
