// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), not the
// engine: only the types and members that src/ and the start call. There is no renderer, device or
// speaker: the host (example/) builds the scenes in code, sets the input and runs the frames, and what
// the screen, the speaker or the browser would show is written as a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: the objects of the loaded scene, its frames and coroutines.
    /// </summary>
    public static class Engine
    {
        /// <summary>Builds the scene with that build index; set by the host.</summary>
        public static Action<int> BuildScene;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        /// <summary>Game time in seconds, scaled by Time.timeScale.</summary>
        internal static float time;
        internal static AsyncOperation loading;
        static int frame;
        static readonly List<Routine> routines = new List<Routine>();
        const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float wake; }

        public static void Load(int scene)
        {
            foreach (var o in Objects.ToList()) Object.Destroy(o);
            routines.Clear();
            loading = null;
            BuildScene(scene);
        }

        /// <summary>Runs frames of 0.02 s of real time each for that many seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            time += 0.02f * Time.timeScale;
            loading?.Step();
            Each(b => { if (!b.started) { b.started = true; Call(b, "Start"); } });
            Each(b => Call(b, "FixedUpdate"));
            Each(b => Call(b, "Update"));
            foreach (var r in routines.ToList())
            {
                if (!r.owner) routines.Remove(r);
                else if (r.frame < frame && time >= r.wake) { routines.Remove(r); Resume(r.owner, r.body); }
            }
            Each(b => Call(b, "LateUpdate"));
            foreach (var o in Objects.Where(o => o.destroyAt <= time).ToList()) Object.Destroy(o);
        }

        static void Each(Action<MonoBehaviour> call)
        {
            foreach (var b in Objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                if (b && b.enabled && b.gameObject.activeInHierarchy) call(b);
        }

        /// <summary>Calls a behaviour's method by name, private or not, as the engine does.</summary>
        internal static object Call(MonoBehaviour b, string method, params object[] args) =>
            b.GetType().GetMethod(method, Methods)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);

        /// <summary>Runs a coroutine up to its next yield and schedules the step after it.</summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
                routines.Add(new Routine { owner = owner, body = body, frame = frame, wake = time + ((body.Current as WaitForSeconds)?.seconds ?? 0) });
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;
        internal float destroyAt = float.PositiveInfinity;

        /// <summary>A destroyed or missing object tests false.</summary>
        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        /// <summary>A copy of a GameObject's name, tag and state at a position and rotation.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var o = original as GameObject;
            var copy = new GameObject(o.name + "(Clone)") { tag = o.tag };
            copy.SetActive(o.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        /// <summary>Destroys now, or after t seconds of game time.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0) obj.destroyAt = Engine.time + t;
            else obj.Destroyed();
        }

        internal virtual void Destroyed() => destroyed = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Its own object first, then up the parents.</summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>Calls that method on each behaviour of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
        }

        internal override void Destroyed()
        {
            base.Destroyed();
            Engine.Objects.Remove(this);
            components.ForEach(c => c.destroyed = true);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// Keeps no local space: a child does not follow its parent, and localRotation is rotation.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Quaternion localRotation { get => rotation; set => rotation = value; }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));

        public static void print(object message) => Debug.Log(message);
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>Axis-aligned around its object's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class CharacterController : Collider
    {
        public bool isGrounded => true;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float orthographicSize = 5;
        public float farClipPlane = 1000;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        /// <summary>A ray from the camera through that pixel, for its field of view and rotation.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float perPixel = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2) / (pixelHeight / 2f);
            var through = new Vector3((pos.x - pixelWidth / 2f) * perPixel, (pos.y - pixelHeight / 2f) * perPixel, 1);
            return new Ray(transform.position, transform.rotation * through);
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, C }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>There is no device: the host sets the fingers, the axes and the key held.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static KeyCode keyHeld;

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKey(KeyCode key) => key != KeyCode.None && key == keyHeld;
    }

    /// <summary>Kept in a file in the working directory, so that progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => !System.IO.File.Exists(File) ? new Dictionary<string, int>()
            : System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));

        public static int GetInt(string key) => Read().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        static string last;

        /// <summary>Writes a line; a message repeated frame after frame is written once, as the console collapses it.</summary>
        public static void Log(object message)
        {
            var line = message?.ToString();
            if (line != last) Console.WriteLine(last = line);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);

        /// <summary>There is no renderer: the file is written blank, with the size it would have.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            File.WriteAllBytes(filename, new byte[0]);
            Console.WriteLine($"Screenshot {filename}: {Screen.width * superSize}x{Screen.height * superSize}");
        }
    }

    /// <summary>A clip plays for one second of game time after its last CrossFade; a new clip is written as a line.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, float> started = new Dictionary<string, float>();
        string last;

        public void CrossFade(string animation, float fadeLength = 0.3f)
        {
            started[animation] = Engine.time;
            if (animation != last) Console.WriteLine("Animation: " + (last = animation));
        }

        public bool IsPlaying(string name) => started.TryGetValue(name, out var t) && Engine.time - t < 1;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    /// <summary>Progress climbs over three frames to 0.9 and holds there until activation is allowed.</summary>
    public class AsyncOperation
    {
        internal int scene;
        public float progress;
        public bool allowSceneActivation = true;
        public bool isDone;

        internal void Step()
        {
            if (progress < 0.9f) progress = Math.Min(0.9f, progress + 0.3f);
            else if (allowSceneActivation)
            {
                Engine.Load(scene);
                isDone = true;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loading a scene destroys the current one's objects and has the host build the new one.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) =>
            Engine.loading = new AsyncOperation { scene = sceneBuildIndex };
    }
}

namespace UnityEngine.UI
{
    /// <summary>onClick is what the host calls when the button is pressed.</summary>
    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;

        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }
}
