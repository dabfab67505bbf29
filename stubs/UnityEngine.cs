// Stand-in for the Unity engine: only what the game's scripts call, in 2D (boxes in x and y,
// turns about z), with a frame loop (Engine) that the host in example/ drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The clone keeps the original's name, while Unity adds a "(Clone)" suffix.
            GameObject clone = original.Clone(null);
            clone.transform.position = position;
            clone.transform.localRotation = rotation;
            Engine.Wake();
            return clone;
        }

        /// <summary>
        /// Takes effect at once and sends no OnDestroy. Unity defers destruction to the end of the
        /// frame and calls OnDestroy.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.transform.parent = null;
            foreach (GameObject o in Engine.objects.Where(o => o == obj || o.transform.IsChildOf(obj.transform)).ToList())
            {
                o.destroyed = true;
                Engine.objects.Remove(o);
            }
            Engine.Forget();
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal bool destroyed;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unity also sends OnEnable and OnDisable here, and this stub sends neither.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Engine.Wake();
            }
            else
            {
                Engine.Forget();
            }
        }

        /// <summary>
        /// Unity runs Awake inside AddComponent when the object is active. Here Awake waits for the
        /// next Engine.Wake.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            // Unlike Unity's default, this also finds components on inactive children.
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            clone.transform.parent = parent;
            clone.transform.position = transform.position;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                // This is a shallow copy, so references to objects inside the original hierarchy
                // still point there. Unity remaps such references to the clone's copies.
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour script)
                {
                    script.awoken = script.started = false;
                }
                clone.components.Add(copy);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(clone.transform);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }

        internal new object MemberwiseClone()
        {
            return base.MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        internal void Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, args);
        }
    }

    public class Transform : Component, IEnumerable
    {
        /// <summary>
        /// This is a plain field, not derived from the parent, so moving a parent leaves its
        /// children in place, unlike Unity's world position.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation;
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform Find(string name)
        {
            // Matches direct children by exact name only, while Unity also accepts paths such as
            // a/b.
            return children.FirstOrDefault(c => c.name == name);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        internal bool IsChildOf(Transform other)
        {
            return parent != null && (parent == other || parent.IsChildOf(other));
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// This field is never read, so no gravity acts and only velocity moves bodies. In Unity,
        /// useGravity defaults to true.
        /// </summary>
        public bool useGravity;
    }

    public class Collider : Component
    {
        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sa = transform.localScale, sb = other.transform.localScale;
            // Uses boxes sized by localScale, and touching edges don't count. Centres 1 apart with
            // widths 1 and 1 give 1 < 1, which is false.
            return Math.Abs(a.x - b.x) < (sa.x + sb.x) / 2 && Math.Abs(a.y - b.y) < (sa.y + sb.y) / 2;
        }
    }

    public class TrailRenderer : Component
    {
        public float time;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Camera : Component
    {
        public Color backgroundColor;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        private float end;

        public bool isPlaying
        {
            get { return Time.time < end; }
        }

        public void Play()
        {
            end = Time.time + (clip == null ? 0 : clip.length);
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
        }
    }

    public struct Quaternion
    {
        private float angle;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { angle = z };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion { angle = a.angle + b.angle };
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double r = q.angle * Math.PI / 180;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(c * v.x - s * v.y, s * v.x + c * v.y, v.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black
        {
            get { return new Color(0, 0, 0, 1); }
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})");
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at a sixtieth of a second, while Unity's deltaTime varies from frame to frame.
        /// </summary>
        public const float deltaTime = 1 / 60f;
        public static float time { get; internal set; }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * random.Next(16777217) / 16777216f;
        }
    }

    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        internal static Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        /// <summary>
        /// Each SetInt rewrites a text file next to the program. Unity keeps prefs in platform
        /// storage and writes them on Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            values[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
            File.Delete(file);
        }
    }

    public enum KeyCode
    {
        Space,
        Escape,
        Mouse0
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static NetworkReachability internetReachability
        {
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    /// <summary>
    /// The engine's frame loop: scenes, messages, physics, coroutines, input and scene loads.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static string[] sceneNames;
        public static Action<int> buildScene;
        public static bool quit;
        internal static int nextScene = -1;
        private static int frame;
        private static bool loading;
        private static List<(MonoBehaviour owner, IEnumerator body, int frame, float until)> routines = new List<(MonoBehaviour, IEnumerator, int, float)>();
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static void Load(int index)
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            routines.Clear();
            contacts.Clear();
            Console.WriteLine("Scene " + sceneNames[index]);
            loading = true;
            buildScene(index);
            loading = false;
            Wake();
        }

        public static void Press(KeyCode key)
        {
            Input.nextDown.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.nextUp.Add(key);
        }

        public static void Step()
        {
            frame++;
            Time.time += Time.deltaTime;
            (Input.down, Input.nextDown) = (Input.nextDown, new HashSet<KeyCode>());
            (Input.up, Input.nextUp) = (Input.nextUp, new HashSet<KeyCode>());
            Wake();
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
            SendAll("FixedUpdate");
            Physics();
            SendAll("Update");
            foreach (var routine in routines.ToList())
            {
                if (!routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (frame > routine.frame && Time.time >= routine.until)
                {
                    routines.Remove(routine);
                    StartCoroutine(routine.owner, routine.body);
                }
            }
            if (nextScene >= 0)
            {
                int index = nextScene;
                nextScene = -1;
                Load(index);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
            {
                // Any yield other than WaitForSeconds waits one frame, even a nested IEnumerator,
                // which Unity would first run to its end.
                routines.Add((owner, body, frame, body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0));
            }
        }

        internal static void Wake()
        {
            for (int i = 0; !loading && i < objects.Count; i++)
            {
                if (objects[i].activeInHierarchy)
                {
                    foreach (MonoBehaviour script in objects[i].components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
                    {
                        script.awoken = true;
                        script.Send("Awake");
                    }
                }
            }
        }

        internal static void Forget()
        {
            contacts.RemoveWhere(c => !c.Item1.gameObject.activeInHierarchy || !c.Item2.gameObject.activeInHierarchy);
        }

        private static List<MonoBehaviour> Scripts()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void SendAll(string message)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.started && script.gameObject.activeInHierarchy)
                {
                    script.Send(message);
                }
            }
        }

        private static void Physics()
        {
            foreach (Rigidbody body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }
            List<Collider> colliders = objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            // Every overlap with a Rigidbody's collider counts as a trigger. Unity sends trigger
            // messages only when one of the colliders is marked isTrigger.
            foreach (Collider a in colliders.Where(c => c.GetComponent<Rigidbody>() != null))
            {
                foreach (Collider b in colliders.Where(c => c != a && !now.Contains((c, a)) && a.Overlaps(c)))
                {
                    now.Add((a, b));
                }
            }
            List<(Collider, Collider)> entered = now.Except(contacts).ToList(), exited = contacts.Except(now).ToList();
            contacts = now;
            entered.ForEach(c => Trigger("OnTriggerEnter", c.Item1, c.Item2));
            exited.ForEach(c => Trigger("OnTriggerExit", c.Item1, c.Item2));
        }

        private static void Trigger(string message, Collider a, Collider b)
        {
            if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Send(message, b));
            b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Send(message, a));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.nextScene = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            int index = Array.IndexOf(Engine.sceneNames, sceneName);
            if (index < 0)
            {
                Console.WriteLine("Scene '" + sceneName + "' is not in the build");
            }
            else
            {
                LoadScene(index);
            }
        }
    }
}
