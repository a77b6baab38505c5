// Stand-in for the Unity engine (not Unity's code): time, input, screen, settings, scene loading,
// GUI, assets, colliders, animation and sound. What would be drawn, played or opened is recorded in
// Engine.drawn and Engine.log instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        /// <summary>
        /// Fixed here, so each frame adds 0.02 seconds; in Unity, deltaTime is the measured length
        /// of the last frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Random
    {
        static readonly System.Random random = new();

        /// <summary>max is excluded; min is returned when max is not above it.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }

    public enum KeyCode { A, G, N, Z, Escape, F1, F2, F3, F4 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are kept, and only in memory for the run; Unity saves preferences to disk, so
        /// they survive a restart.
        /// </summary>
        static readonly Dictionary<string, int> ints = new();

        public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static void LoadLevel(int index) => Engine.levelToLoad = index;
        /// <summary>
        /// This is only logged; Unity opens the address in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Log("open " + url);

        public static void Quit()
        {
            Engine.Log("quit");
            Engine.quit = true;
        }
    }

    public enum AndroidActivityIndicatorStyle { Large }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Engine.Log("activity indicator style " + style);
        public static void StartActivityIndicator() => Engine.Log("activity indicator on");
    }

    public class GUIStyle
    {
        public string name;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
    }

    public static class GUI
    {
        static float groupX, groupY;

        static Rect Record(string what, Rect position)
        {
            position.x += groupX;
            position.y += groupY;
            Engine.drawn.Add(what + " " + position);
            return position;
        }

        public static void DrawTexture(Rect position, Texture image) => Record("texture " + image?.name, position);
        public static void Box(Rect position, string text, GUIStyle style) => Record("box " + style.name, position);

        /// <summary>True when the frame's click falls inside; the first button under it takes the click.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            var r = Record("button " + style.name, position);
            if (Engine.clicked is not Vector3 click || !r.Contains(click)) return false;
            Engine.clicked = null;
            return true;
        }

        /// <summary>
        /// Groups do not nest here: BeginGroup replaces the offset, EndGroup zeroes it and nothing
        /// is clipped, whereas Unity stacks groups and clips to them.
        /// </summary>
        public static void BeginGroup(Rect position) => (groupX, groupY) = (position.x, position.y);
        public static void EndGroup() => (groupX, groupY) = (0, 0);
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class RenderTexture : Texture { }
    public class Shader : Object { }
    public class AnimationClip : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new();

        public Material(Shader shader) => name = shader.name;

        public void SetTexture(string name, Texture value) => textures[name] = value;
        public override string ToString() => name + string.Concat(textures.Select(t => $" {t.Key}={t.Value?.name}"));
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) =>
            Engine.drawn.Add($"blit {source.name} to {dest?.name ?? "screen"} through {mat}");
    }

    public static class Resources
    {
        /// <summary>Loads from the Resources folder that ships beside the game's assembly.</summary>
        public static Object Load(string path) =>
            Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").Length > 0 ? new Texture2D { name = path } : null;
    }

    public enum PlayMode { StopSameLayer, StopAll }

    public class Animation : Component
    {
        public string playing;

        public void Play(string animation, PlayMode mode) => CrossFade(animation, 0, mode);

        /// <summary>
        /// Switches at once and ignores fadeLength and mode; Unity blends from the playing clip
        /// over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
        {
            if (animation != playing) Engine.Log(name + " plays " + animation);
            playing = animation;
        }
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        public void Play() => Engine.Log(name + " sound plays");
        public void Stop() => Engine.Log(name + " sound stops");
    }

    public class Rigidbody : Component
    {
        public Vector3 position => transform.position;
    }

    /// <summary>A box of the given size around its object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = new(1, 1, 1);

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position, s = size + other.size;
            return Math.Abs(d.x) * 2 <= s.x && Math.Abs(d.y) * 2 <= s.y && Math.Abs(d.z) * 2 <= s.z;
        }

        /// <summary>How far along a unit ray it is entered, or -1 where the ray misses it.</summary>
        internal float Entered(Vector3 origin, Vector3 direction)
        {
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] c = { transform.position.x, transform.position.y, transform.position.z }, s = { size.x, size.y, size.z };
            float near = 0, far = float.MaxValue;
            for (var i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (Math.Abs(o[i] - c[i]) * 2 > s[i]) return -1;
                    continue;
                }
                float a = (c[i] - s[i] / 2 - o[i]) / d[i], b = (c[i] + s[i] / 2 - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far ? near : -1;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (var c in Engine.Colliders())
            {
                // A collider that contains the origin is hit at distance 0 here; Unity's Raycast
                // does not detect colliders that the ray starts inside.
                var distance = c.Entered(origin, direction);
                if (distance >= 0 && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class ExecuteInEditMode : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
