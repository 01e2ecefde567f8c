// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the members
// the game's scripts call, and the engine's part of the life cycle, which the host drives through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool kept;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object counts as null.
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (GameObject go in GameObject.all)
            {
                T found = go.activeSelf ? go.GetComponent<T>() : null;
                if (found) return found;
            }
            return null;
        }

        public static void DontDestroyOnLoad(Object target) { target.kept = true; }

        /// <summary>
        /// Takes effect at once, unlike Unity, which finishes destroying an object only after the
        /// current frame's update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.SetActive(false);
                foreach (Component c in go.components) c.destroyed = true;
            }
            obj.destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        /// <summary>
        /// The routine is not tied to this behaviour: deactivating or destroying its object leaves
        /// it running, unlike Unity, which stops it. Only Host.CloseScene drops it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Host.Run(routine); }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            // Awake is sent even when the object is inactive, unlike Unity, which waits until the
            // object is first activated.
            Host.Send(c, "Awake");
            if (activeSelf) Host.Send(c, "OnEnable");
            return c;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            foreach (Component c in components.ToArray()) Host.Send(c, value ? "OnEnable" : "OnDisable");
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return all.Find(g => g && g.activeSelf && g.tag == tag);
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get
            {
                GameObject found = GameObject.FindGameObjectWithTag("MainCamera");
                return found ? found.GetComponent<Camera>() : null;
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static readonly Quaternion identity = new Quaternion { w = 1 };

        // Rotates v: v + 2w(u x v) + 2u x (u x v), u being the vector part.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2f;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public static class Time
    {
        // The host runs fixed frames of a sixtieth of a second.
        public static float deltaTime { get { return 1f / 60f; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, unlike Unity, which saves them to disk.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static void DeleteAll() { values.Clear(); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, OSXPlayer }

    public enum KeyCode { Escape }

    public static class Application
    {
        // The host sets the platform it plays.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static void LoadLevel(int index) { Host.Load(index); }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            AsyncOperation load = new AsyncOperation(index);
            Host.loading.Add(load);
            return load;
        }
    }

    public class AsyncOperation
    {
        internal readonly int scene;
        internal AsyncOperation(int scene) { this.scene = scene; }
        public float progress { get; internal set; }
        public bool isDone { get { return progress >= 1f; } }
    }

    public static class Input
    {
        // The keys the host holds down.
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return heldKeys.Contains(key); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("AudioSource plays " + clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Any name is stored, unlike Unity's Animator, which only sets parameters its controller
        /// defines.
        /// </summary>
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }

    /// <summary>
    /// The engine's own part, which the host drives: frames, coroutines and scene loads.
    /// </summary>
    public static class Host
    {
        // The build index of the last scene loaded, -1 before any.
        public static int loadedScene = -1;
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        internal static void Load(int scene)
        {
            // Only records the index and logs it: no objects are destroyed. A Unity scene load
            // replaces the scene's objects and completes in the next frame.
            loadedScene = scene;
            Debug.Log("Scene loaded: " + scene);
        }

        // Calls a script's message (Awake, OnEnable, Start...) if it has one, as the engine does.
        internal static void Send(Component c, string message)
        {
            MethodInfo method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && !c.destroyed) method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Run(IEnumerator routine)
        {
            if (Step(routine)) coroutines.Add(routine);
        }

        // Steps a coroutine unless it waits on a load still under way; false once it has ended.
        static bool Step(IEnumerator routine)
        {
            // Any yielded value other than an unfinished AsyncOperation resumes on the next frame,
            // so a timed wait would not wait as it does in Unity.
            return routine.Current is AsyncOperation load && !load.isDone || routine.MoveNext();
        }

        /// <summary>
        /// Runs one frame: loads under way go on, then Start where due, Update, and the coroutines.
        /// </summary>
        public static void Frame()
        {
            foreach (AsyncOperation load in loading.ToArray())
            {
                if (load.progress < 0.9f)
                {
                    // Progress here follows the frame count, from 0 to 0.45 to 0.9, and the load
                    // finishes on the third frame; in Unity it depends on the real load.
                    load.progress = Math.Min(load.progress + 0.45f, 0.9f);
                }
                else
                {
                    load.progress = 1f;
                    loading.Remove(load);
                    Load(load.scene);
                }
            }
            foreach (MonoBehaviour b in Active())
            {
                if (!b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Active()) Send(b, "Update");
            foreach (IEnumerator routine in coroutines.ToArray())
            {
                if (!Step(routine)) coroutines.Remove(routine);
            }
        }

        static List<MonoBehaviour> Active()
        {
            List<MonoBehaviour> active = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go || !go.activeSelf) continue;
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b && b) active.Add(b);
                }
            }
            return active;
        }

        /// <summary>
        /// Closes the scene, as loading another one does: each object not kept by DontDestroyOnLoad is destroyed.
        /// </summary>
        public static void CloseScene()
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go.kept) Object.Destroy(go);
            }
            GameObject.all.RemoveAll(go => !go);
            loading.Clear();
            coroutines.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Host.Load(sceneBuildIndex); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public float fillAmount = 1f;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
