// Plain stand-in for the Unity engine's player loop: the live scene objects, the frame at 60 a
// second (Start, 2D triggers, Update, Invoke, Destroy, scene loads) and the clones of Instantiate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Time advances exactly 1/60 of a second per frame whatever the real time, unlike Unity, where
    /// it follows the measured frame time.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(GameObject obj, int frame)> destroys = new List<(GameObject, int)>();
        private static readonly List<(MonoBehaviour behaviour, string method, int frame)> invokes = new List<(MonoBehaviour, string, int)>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static string sceneToLoad;

        private static int frameCount;
        internal static float time => frameCount / 60f;

        // Called at the end of the frame that asked for a scene, to build it.
        public static Action<string> sceneLoader;

        public static IReadOnlyList<GameObject> liveObjects => objects;

        // A fresh engine: no objects, no input, PlayerPrefs read again from their file.
        public static void Reset()
        {
            objects.Clear();
            destroys.Clear();
            invokes.Clear();
            touching.Clear();
            sceneToLoad = null;
            frameCount = 0;
            Input.Reset();
            PlayerPrefs.Reset();
        }

        internal static void Add(GameObject obj)
        {
            obj.live = true;
            objects.Add(obj);
        }

        // Takes an object and its children out of the scene: a prefab to clone.
        public static void MakePrefab(GameObject obj)
        {
            Remove(obj);
        }

        private static void Remove(GameObject obj)
        {
            obj.live = false;
            objects.Remove(obj);
            foreach (Transform child in obj.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            copy.tag = original.tag;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                copy.components.Add(component.CloneTo(copy));
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, copy.transform);
            }
            return copy;
        }

        internal static void Destroy(GameObject obj, float t)
        {
            destroys.Add((obj, frameCount + (int)Math.Round(t * 60)));
        }

        internal static void Invoke(MonoBehaviour behaviour, string method, float t)
        {
            invokes.Add((behaviour, method, frameCount + (int)Math.Round(t * 60)));
        }

        internal static void LoadScene(string name)
        {
            sceneToLoad = name;
        }

        // Start, once, on every script not yet started: objects made in a frame are started at
        // its end, before any input reaches them, and the host calls it after building a scene.
        public static void StartPending()
        {
            foreach (MonoBehaviour b in objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled && !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        /// <summary>
        /// A frame runs triggers, Update, due Invoke calls, due destroys and any scene load, then
        /// Start on new scripts. Awake, OnEnable, FixedUpdate, LateUpdate and OnDestroy are never
        /// called here, unlike Unity.
        /// </summary>
        public static void Step()
        {
            Triggers();
            foreach (MonoBehaviour b in objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled && b.started).ToList())
            {
                Call(b, "Update");
            }
            frameCount++;

            foreach (var invoke in invokes.Where(i => i.frame <= frameCount).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.behaviour.gameObject.live)
                {
                    Call(invoke.behaviour, invoke.method);
                }
            }
            foreach (var destroy in destroys.Where(d => d.frame <= frameCount).ToList())
            {
                destroys.Remove(destroy);
                Remove(destroy.obj);
                destroy.obj.transform.parent = null;
            }
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject obj in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                {
                    Remove(obj);
                }
                sceneLoader?.Invoke(name);
            }
            StartPending();
            Input.EndFrame();
        }

        private static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info?.Invoke(behaviour, args);
        }

        // Every overlapping pair gets OnTriggerEnter2D on its first frame and OnTriggerStay2D
        // on later ones, on the scripts of both objects.
        private static void Triggers()
        {
            List<Collider2D> colliders = objects.SelectMany(o => o.GetComponents<Collider2D>()).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!Overlap(a, b) && !Overlap(b, a))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>()) Call(m, message, b);
                    foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>()) Call(m, message, a);
                }
            }
            // No OnTriggerExit2D is sent when a pair stops touching, and neither isTrigger nor a
            // Rigidbody2D is checked, unlike Unity.
            touching = now;
        }

        // A circle against a circle or an edge; two edges never meet.
        private static bool Overlap(Collider2D a, Collider2D b)
        {
            if (!(a is CircleCollider2D circle))
            {
                return false;
            }
            Vector3 centre = circle.transform.position;
            float radius = circle.WorldRadius();
            if (b is CircleCollider2D other)
            {
                return Distance(centre, other.transform.position) <= radius + other.WorldRadius();
            }
            Vector2[] points = ((EdgeCollider2D)b).points;
            Vector3 offset = b.transform.position;
            for (int i = 0; i + 1 < points.Length; i++)
            {
                Vector3 p = (Vector3)points[i] + offset, q = (Vector3)points[i + 1] + offset;
                Vector3 pq = q - p;
                float length = pq.x * pq.x + pq.y * pq.y;
                float t = length == 0 ? 0 : Math.Clamp(((centre.x - p.x) * pq.x + (centre.y - p.y) * pq.y) / length, 0, 1);
                if (Distance(centre, p + pq * t) <= radius)
                {
                    return true;
                }
            }
            return false;
        }

        private static float Distance(Vector3 a, Vector3 b)
        {
            return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }
    }
}
