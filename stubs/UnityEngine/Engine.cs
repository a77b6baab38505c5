// Stand-in for the Unity engine (not Unity's code): the objects, components and frame loop that the
// scripts in src/ run on, in Unity's order, with no renderer, physics or audio behind them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static void Destroy(Object o) => Engine.destroys.Add(o);

        // Copies the object with its components and their field values; a reference to a part of
        // the original points at the same part of the copy.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            // The copy is active whatever the source's state, and its Awake waits for the next
            // Frame; Unity keeps the source's active state and calls Awake inside Instantiate.
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            var map = new Dictionary<object, object> { [source] = copy, [source.transform] = copy.transform };
            foreach (var c in source.components.Skip(1))
            {
                // Fields are copied afterwards, private ones included, and arrays and lists are
                // shared with the original; Unity copies only serialized fields, makes new arrays
                // for them and gives the other fields their initial values.
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (var (from, to) in map)
                for (var t = from.GetType(); from is Component && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var v = f.GetValue(from);
                        f.SetValue(to, v != null && map.TryGetValue(v, out var mapped) ? mapped : v);
                    }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (Object)map.GetValueOrDefault(original, copy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Engine.Log(message?.ToString());

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invoke { target = this, method = methodName, due = Time.time + time, rate = repeatRate });

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public AudioSource audio => GetComponent<AudioSource>();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 forward { get => rotation * new Vector3(0, 0, 1); set => rotation = Quaternion.LookRotation(value); }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    /// <summary>The scenes and the frame loop; the host (the example) registers scenes, presses keys, clicks and runs frames.</summary>
    public static class Engine
    {
        internal class Invoke { public MonoBehaviour target; public string method; public float due, rate; }

        public static List<GameObject> objects = new();
        public static List<string> log = new(), drawn = new();
        public static bool quit;
        internal static List<Invoke> invokes = new();
        internal static List<Object> destroys = new();
        internal static List<KeyCode> keys = new(), pressed = new();
        internal static Vector3? click, clicked;
        internal static int? levelToLoad;
        static HashSet<(Collider, Collider)> touching = new();
        static readonly Dictionary<int, Action> scenes = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        static int frames;
        static readonly RenderTexture cameraImage = new() { name = "camera" };

        public static void Log(string line) => log.Add(line);
        public static void AddScene(int buildIndex, Action build) => scenes[buildIndex] = build;
        public static void Press(KeyCode key) => pressed.Add(key);
        public static void Click(float x, float y) => click = new Vector3(x, y, 0);

        /// <summary>Takes a GameObject out of the scene, as a prefab: it neither updates nor is found.</summary>
        public static GameObject Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            return prefab;
        }

        public static void Load(int buildIndex)
        {
            objects.ForEach(g => g.destroyed = true);
            objects = new();
            invokes.Clear();
            touching.Clear();
            levelToLoad = null;
            scenes[buildIndex]();
        }

        internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeSelf);
        internal static List<Collider> Colliders() => Active().SelectMany(g => g.components.OfType<Collider>()).ToList();
        static List<MonoBehaviour> Behaviours() => Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static void Send(Component c, string message, params object[] args)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(c, args); }
            catch (TargetInvocationException e) { Log(e.InnerException.ToString()); }
        }

        public static void Frame()
        {
            Time.time = frames * Time.deltaTime;
            (keys, pressed, clicked, click) = (pressed, new(), click, null);
            var started = Behaviours();
            foreach (var b in started.Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake"); }
            foreach (var b in started.Where(b => !b.started && b.enabled)) { b.started = true; Send(b, "Start"); }
            foreach (var b in Behaviours().Where(b => b.enabled)) Send(b, "Update");
            foreach (var i in invokes.ToList())
                if (invokes.Contains(i) && i.due <= Time.time)
                {
                    i.due += i.rate;
                    Send(i.target, i.method);
                }
            // Here, overlap alone raises OnTriggerEnter, with no trigger flag or Rigidbody needed,
            // and it comes after Update; Unity needs a trigger and a Rigidbody among the two and
            // sends the message in its physics step, before Update.
            var colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in colliders)
                foreach (var b in colliders)
                    if (a != b && a.Overlaps(b) && now.Add((a, b)) && !touching.Contains((a, b)))
                        foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter", b);
            touching = now;
            drawn.Clear();
            foreach (var b in Behaviours().Where(b => b.enabled)) Send(b, "OnGUI");
            foreach (var b in Behaviours().Where(b => b.enabled)) Send(b, "OnRenderImage", cameraImage, null);
            foreach (var o in destroys)
            {
                o.destroyed = true;
                if (o is GameObject g) { objects.Remove(g); g.components.ForEach(c => c.destroyed = true); }
                else ((Component)o).gameObject.components.Remove((Component)o);
            }
            destroys.Clear();
            invokes.RemoveAll(i => i.target.destroyed);
            frames++;
            if (levelToLoad is int level) Load(level);
        }
    }
}
