// A plain stand-in for the Unity engine, not Unity itself: it draws and simulates nothing. It holds
// just the members that the game's scripts call, each doing its real work (scene objects found by
// name, components, messages, a frame loop, coroutines, saved prefs, keys), and the few members a
// host program needs to drive them: Time.Run, Input.SetKey, Application.onLoadLevel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public class GameObject
    {
        /// <summary>
        /// The objects of the loaded scene, in the order they were made.
        /// </summary>
        internal static List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string name;
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// An object of that name that is active with all its parents, else null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return scene.Find(g => g.name == name && g.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T));
            component.gameObject = this;
            components.Add(component);
            Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            Send(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            Send(methodName, value);
        }

        void Send(string methodName, params object[] args)
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    Call(component, methodName, args);
                }
            }
        }

        /// <summary>
        /// Calls the named method, private ones too, where the target has it.
        /// </summary>
        internal static void Call(object target, string methodName, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        static List<(MonoBehaviour owner, IEnumerator routine, double wake)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();
        bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Runs the routine to its first yield now; the frame loop resumes it when its wait is up.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                coroutines.Add((this, routine, Time.now + (wait == null ? 0 : wait.seconds)));
            }
        }

        internal void Tick()
        {
            if (!started)
            {
                started = true;
                GameObject.Call(this, "Start");
            }
            GameObject.Call(this, "Update");
        }

        internal static void ResumeCoroutines()
        {
            foreach (var coroutine in coroutines.ToArray())
            {
                if (coroutine.wake <= Time.now + 1e-6)
                {
                    coroutines.Remove(coroutine);
                    coroutine.owner.StartCoroutine(coroutine.routine);
                }
            }
        }

        internal static void StopAllCoroutines()
        {
            coroutines.Clear();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 eulerAngles;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// The world position: the parent's plus the local one.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Setting it keeps the world position and makes this the new parent's last child.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = world;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size;
    }

    /// <summary>
    /// A physics contact, handed in by the host with the object that came in.
    /// </summary>
    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    /// <summary>
    /// Saved ints, kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        /// <summary>
        /// For the host: presses (true) or releases (false) a key.
        /// </summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                held.Add(key);
            }
            else
            {
                held.Remove(key);
            }
        }
    }

    public static class Application
    {
        /// <summary>
        /// For the host: builds the objects of the scene that LoadLevel names.
        /// </summary>
        public static Action<string> onLoadLevel;

        public static string loadedLevelName { get; private set; }
        public static bool hasQuit { get; private set; }

        public static void LoadLevel(string name)
        {
            GameObject.scene = new List<GameObject>();
            MonoBehaviour.StopAllCoroutines();
            loadedLevelName = name;
            if (onLoadLevel != null)
            {
                onLoadLevel(name);
            }
        }

        public static void Quit()
        {
            hasQuit = true;
        }
    }

    /// <summary>
    /// The phone itself, a device: vibrating only says so.
    /// </summary>
    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("Handheld: the phone vibrates");
        }
    }

    public static class Time
    {
        const double frame = 0.02;
        static long frames;

        internal static double now
        {
            get { return frames * frame; }
        }

        public static float time
        {
            get { return (float)now; }
        }

        public static float deltaTime
        {
            get { return (float)frame; }
        }

        /// <summary>
        /// For the host: runs frames for this much game time. Each frame every active
        /// MonoBehaviour gets Start once, then Update; then coroutines whose wait is up resume.
        /// </summary>
        public static void Run(float seconds)
        {
            for (long end = frames + (long)Math.Round(seconds / frame); frames < end; )
            {
                frames++;
                foreach (GameObject g in GameObject.scene.FindAll(g => g.activeInHierarchy))
                {
                    foreach (Component component in g.components.ToArray())
                    {
                        if (component is MonoBehaviour behaviour)
                        {
                            behaviour.Tick();
                        }
                    }
                }
                MonoBehaviour.ResumeCoroutines();
            }
        }
    }
}

// Namespaces that the scripts name in using lines; nothing of theirs is called.
namespace UnityEngine.UI { }
namespace UnityEngine.SceneManagement { }
namespace LionSlider { }
namespace EasyMobile { }
