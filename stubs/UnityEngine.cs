// Stand-in for the Unity engine (namespace UnityEngine), which is not on these machines and is not
// rebuilt: only the members that the game's scripts in src/ and the host in example/ call. Objects
// and components, the scene's hierarchy and the player loop that runs their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static T FindObjectOfType<T>() where T : Object
        {
            return PlayerLoop.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }

        // As in Unity, a destroyed object equals null.
        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { name = name, gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// A name that no script on the object defines is skipped silently here. Unity's default
        /// SendMessage logs an error that the message had no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
        }

        /// <summary>
        /// A tag that is not defined in the project gives null in this stub, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return PlayerLoop.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 position, eulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// Writes to standard error, while Unity's print logs through Debug.Log.
        /// </summary>
        public static void print(object message) { Console.Error.WriteLine(message); }

        public void Invoke(string methodName, float time) { StartCoroutine(Later(methodName, time)); }
        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName, null);
        }

        public void StartCoroutine(IEnumerator routine) { PlayerLoop.Step(this, routine); }

        // Messages are found by name, private ones too, as Unity finds them.
        internal void Call(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            // An exception thrown inside a message leaves the frame here, while Unity logs it and
            // goes on with the other scripts.
            try { method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// The engine's player loop. Frame runs one frame: Awake, Start, Update, then the Invokes and
    /// coroutine steps that have come due on scaled time. Unload destroys the loaded scene.
    /// </summary>
    public static class PlayerLoop
    {
        public const float frameTime = 1f / 60f;
        internal static List<GameObject> objects = new List<GameObject>();
        static List<(MonoBehaviour owner, IEnumerator routine, float due)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();

        public static void Frame()
        {
            foreach (MonoBehaviour b in Behaviours()) Wake(b);
            foreach (MonoBehaviour b in Behaviours())
            {
                Wake(b);
                if (!b.started) { b.started = true; b.Call("Start", null); }
            }
            Time.deltaTime = frameTime * Time.timeScale;
            foreach (MonoBehaviour b in Behaviours()) b.Call("Update", null);
            Time.time += Time.deltaTime;
            foreach (var w in waiting.ToList())
                if (w.due <= Time.time && waiting.Remove(w)) Step(w.owner, w.routine);
            Input.keyDown = null;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; b.Call("Awake", null); }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.destroyed || !routine.MoveNext()) return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            waiting.Add((owner, routine, Time.time + (wait == null ? 0 : wait.seconds)));
        }

        public static void Unload()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            waiting.Clear();
        }
    }
}
