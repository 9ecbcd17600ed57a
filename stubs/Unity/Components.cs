// Plain stand-in for the Unity engine's built-in components and services that the scripts in src/
// use. Nothing is drawn or heard: the host prints what a screen would show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            public float duration;
        }

        public MainModule main;
        private float fadeEnd;

        public void Play()
        {
            fadeEnd = float.PositiveInfinity;
        }

        // Emission stops; the last particles fade out over a second.
        public void Stop()
        {
            fadeEnd = Math.Min(fadeEnd, Engine.time + 1);
        }

        public int particleCount => Engine.time < fadeEnd ? 1 : 0;
    }

    public class LineRenderer : Component
    {
        public float startWidth, endWidth;
        public Color startColor, endColor;
        private Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => positions = new Vector3[value];
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius() => radius * Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y));
    }

    // A segment between points given in the object's own space; the points are copied on set.
    public class EdgeCollider2D : Collider2D
    {
        private Vector2[] edge = new Vector2[0];

        public Vector2[] points
        {
            get => (Vector2[])edge.Clone();
            set => edge = (Vector2[])value.Clone();
        }
    }

    // A 1920x1080 screen, its centre at the world's origin, one unit a pixel.
    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x - 960, position.y - 540, position.z);
        }
    }

    // Keys and mouse buttons ("mouse0", "mouse1") held, set by the host.
    public static class Input
    {
        private static readonly HashSet<string> held = new HashSet<string>();
        private static readonly HashSet<string> pressed = new HashSet<string>();
        public static Vector3 mousePosition;

        public static void Press(string key)
        {
            if (held.Add(key))
            {
                pressed.Add(key);
            }
        }

        public static void Release(string key)
        {
            held.Remove(key);
        }

        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetMouseButton(int button) => held.Contains("mouse" + button);

        // True on the first frame of the press only.
        public static bool GetMouseButtonDown(int button) => pressed.Contains("mouse" + button);

        internal static void EndFrame()
        {
            pressed.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            pressed.Clear();
            mousePosition = Vector3.zero;
        }
    }

    // Kept in memory; Save writes them to the file named by PLAYERPREFS_FILE (playerprefs.txt in
    // the working folder if unset), which the next run reads.
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> prefs;

        private static string file => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        private static Dictionary<string, int> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = File.Exists(file)
                        ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
        }

        public static void Save()
        {
            File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
        }

        internal static void Reset()
        {
            prefs = null;
        }
    }

    public static class Application
    {
        // No browser here: the address is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    public class WWW
    {
        public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // At the end of the frame, every object not kept by DontDestroyOnLoad goes and the host
        // builds the named scene.
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
