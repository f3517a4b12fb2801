// A plain stand-in for the Unity engine, not Unity: objects, components and their messages, coroutines,
// Invoke, levels and frames, as far as src/ and the example (marked host) need them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(GameObject obj) => Application.doomed.Add(obj);

        public static void DontDestroyOnLoad(GameObject obj) => obj.kept = true;

        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            // Only this object's components are copied, each by a shallow MemberwiseClone, and no
            // children, unlike Unity, which clones the whole hierarchy.
            foreach (var c in original.comps.Skip(1))
                copy.comps.Add(c.CopyTo(copy));
            copy.Enable(true);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awake, started;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject obj)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = obj;
            c.awake = c.started = false;
            return c;
        }

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
            }
            Send("OnEnable");
        }

        // A message is found by name, private too; what it throws goes to standard error.
        internal void Send(string message, object value = null)
        {
            var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Application.Resume(this, routine);

        public void Invoke(string methodName, float time) => Application.invokes.Add((this, methodName, Time.time + time));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> comps = new();
        internal bool self = true, live, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            live = true;
            Application.objects.Add(this);
        }

        // host: an object outside the level, a template for Instantiate.
        public static GameObject Prefab(string name)
        {
            var obj = new GameObject(name);
            Application.objects.Remove(obj);
            obj.live = false;
            return obj;
        }

        public bool activeInHierarchy => live && self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            comps.Add(c);
            if (activeInHierarchy && !Application.building)
                c.Wake();
            return c;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy && !Application.building)
                Enable(value);
        }

        internal void Enable(bool on)
        {
            foreach (var c in comps.ToList())
            {
                if (on)
                    c.Wake();
                else
                    c.Send("OnDisable");
            }
            foreach (var child in transform.children.ToList())
            {
                if (child.gameObject.self)
                    child.gameObject.Enable(on);
            }
        }

        /// <summary>
        /// A message that no component has is skipped silently here, whereas Unity's SendMessage by
        /// default logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in comps.ToList())
                c.Send(methodName, value);
        }

        internal void Remove()
        {
            if (!live)
                return;
            foreach (var child in transform.children.ToList())
                child.gameObject.Remove();
            if (activeInHierarchy)
            {
                foreach (var c in comps)
                    c.Send("OnDisable");
            }
            live = false;
            Application.objects.Remove(this);
        }

        public static GameObject Find(string name) => Application.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Application.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }

    public class Transform : Component
    {
        public Vector3 position, localScale = Vector3.one;
        internal List<Transform> children = new();
        Transform up;

        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode { A, D, W, J, R }

    public static class Input
    {
        // host: the keys held in this frame.
        public static HashSet<KeyCode> held = new();
        internal static HashSet<KeyCode> last = new();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s here, unlike Unity, where deltaTime follows the real frame time.
        /// </summary>
        public static float deltaTime => 1 / 60f;
        public static float time { get; internal set; }
    }

    public static class Application
    {
        // host: the builder of each level, by index, and the objects of the level.
        public static List<Action> levels = new();
        public static List<GameObject> objects = new();
        public static int loadedLevel;
        internal static List<GameObject> doomed = new();
        internal static List<(MonoBehaviour by, string method, float due)> invokes = new();
        static List<(MonoBehaviour by, IEnumerator routine, float due, int frame)> routines = new();
        internal static bool building;
        static bool running;
        static int frame, next = -1;

        // Outside a frame (the host's start, a click) the level loads at once, else at the frame's end.
        public static void LoadLevel(int index)
        {
            if (running)
                next = index;
            else
                Load(index);
        }

        static void Load(int index)
        {
            foreach (var obj in objects.ToList())
            {
                if (!obj.kept)
                    obj.Remove();
            }
            int count = objects.Count;
            building = true;
            levels[index]();
            building = false;
            loadedLevel = index;
            foreach (var obj in objects.Skip(count).ToList())
            {
                if (obj.transform.parent == null && obj.self)
                    obj.Enable(true);
            }
        }

        internal static void Resume(MonoBehaviour by, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    routines.Add((by, routine, routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0, frame));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }

        static bool Due(float due) => Time.time >= due - 1e-4f;

        static bool On(Component c) => c.gameObject.activeInHierarchy && (c as Behaviour)?.enabled != false;

        // host: one frame of 1/60 s.
        public static void Frame()
        {
            running = true;
            Time.time = ++frame / 60f;
            Physics2D.Step();
            var all = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.comps).ToList();
            foreach (var c in all)
            {
                if (!c.started && On(c))
                {
                    c.started = true;
                    c.Send("Start");
                }
            }
            foreach (var c in all)
            {
                if (c.started && On(c))
                    c.Send("Update");
            }
            var waiting = routines;
            routines = new();
            foreach (var r in waiting)
            {
                // A routine goes on while its object is live, even if inactive, unlike Unity,
                // which stops an object's coroutines when it is deactivated.
                if (r.by.gameObject.live && r.frame < frame && Due(r.due))
                    Resume(r.by, r.routine);
                else if (r.by.gameObject.live)
                    routines.Add(r);
            }
            foreach (var i in invokes.Where(i => Due(i.due)).ToList())
            {
                invokes.Remove(i);
                if (i.by.gameObject.live)
                    i.by.Send(i.method);
            }
            foreach (var obj in doomed.ToList())
                obj.Remove();
            doomed.Clear();
            Input.last = new(Input.held);
            running = false;
            int level = next;
            next = -1;
            if (level >= 0)
                Load(level);
        }
    }
}
