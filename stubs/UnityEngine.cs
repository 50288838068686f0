// A plain stand-in of the Unity engine, which is not here: the members that the code calls, the frame loop (Engine.Run)
// and a table of scene builders that the example fills. What a player would see or hear is printed as a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object target) => target != null && !target.destroyed;

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

        public static void DestroyImmediate(GameObject target) => Engine.Destroy(target);

        public static T FindObjectOfType<T>() => Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf = true;
        public Transform transform;
        internal bool kept;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Compares the whole name; Unity also reads a name containing '/' as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// Says nothing when no behaviour has the method; Unity by default logs an error for a
        /// message with no receiver.
        /// </summary>
        public void SendMessage(string method, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
            {
                Engine.Call(behaviour, method, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public new string name => gameObject.name;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Transform parent;

        List<Transform> children => Engine.Objects.Select(g => g.transform).Where(t => t.parent == this).ToList();

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal int phase;

        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, routine = routine });

        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this && r.method == null);

        public void Invoke(string method, float delay) => Engine.routines.Add(new Engine.Routine { owner = this, method = method, frame = Engine.frame, due = Engine.time + delay });
    }

    // The frame loop: each frame a due scene load, then Awake, Start and Update, then the coroutines and Invokes due.
    public static class Engine
    {
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static List<GameObject> Objects = new List<GameObject>();
        public static string Scene;
        internal static List<Routine> routines = new List<Routine>();
        internal static string pending;
        internal static AsyncOperation loading;
        internal static double time;
        internal static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public int frame;
            public double due;
        }

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds * 30); frames > 0; frames--)
            {
                frame++;
                time += Time.timeScale / 30.0;
                if (loading != null)
                {
                    // Progress jumps to 0.9 on the first frame and the load finishes at once; in
                    // Unity, loading takes as many frames as the scene needs.
                    loading.progress = 0.9f;
                    if (loading.allowSceneActivation)
                    {
                        loading.isDone = true;
                        pending = loading.scene;
                        loading = null;
                    }
                }
                if (pending != null)
                {
                    Load();
                }
                // Awake runs here, in the frame after an object is made, just before Start; Unity
                // calls Awake as soon as an active object is created or loaded.
                Each("Awake", 0);
                Each("Start", 1);
                Each("Update", 2);
                foreach (Routine routine in routines.ToList())
                {
                    if (!routine.owner || routine.method == null && !routine.owner.gameObject.activeInHierarchy)
                    {
                        routines.Remove(routine);
                    }
                    else if (routine.frame < frame && routine.due <= time + 1e-6)
                    {
                        routines.Remove(routine);
                        if (routine.method != null)
                        {
                            Call(routine.owner, routine.method);
                        }
                        else
                        {
                            Step(routine);
                        }
                    }
                }
            }
        }

        internal static void Step(Routine routine)
        {
            if (routine.routine.MoveNext())
            {
                routine.frame = frame;
                routine.due = time + ((routine.routine.Current as WaitForSeconds)?.seconds ?? 0);
                routines.Add(routine);
            }
        }

        // Calls the method for each behaviour at this phase (0 not awoken, 1 not started, 2 started) and moves it on.
        static void Each(string method, int phase)
        {
            foreach (MonoBehaviour behaviour in Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.phase == phase).ToList())
            {
                if (behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.phase = Math.Min(phase + 1, 2);
                    Call(behaviour, method);
                }
            }
        }

        static void Load()
        {
            foreach (GameObject root in Objects.Where(g => g.transform.parent == null && !g.kept).ToList())
            {
                Destroy(root);
            }
            Scene = pending;
            pending = null;
            Console.WriteLine("Scene " + Scene + " loaded");
            Scenes[Scene]();
        }

        internal static void Destroy(GameObject target)
        {
            foreach (Transform child in target.transform)
            {
                Destroy(child.gameObject);
            }
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>())
            {
                // Called for every behaviour; Unity calls OnDestroy only on objects that have been
                // active.
                Call(behaviour, "OnDestroy");
            }
            target.destroyed = true;
            target.components.ForEach(c => c.destroyed = true);
            Objects.Remove(target);
        }

        // Finds a lifecycle or invoked method by name, private ones too, as Unity does.
        internal static void Call(MonoBehaviour behaviour, string method, params object[] arguments)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A name that no method has is skipped silently; Unity logs an error when Invoke
            // cannot find the method.
            found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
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

        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Color
    {
        /// <summary>
        /// Has no fields here; Unity's Color.black is opaque black, (0, 0, 0, 1).
        /// </summary>
        public static Color black;
    }

    public class Material : Object
    {
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Collider : Component
    {
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float speed = 1, time, length;
    }

    public class Animation : Component
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string defaultClip;

        public AnimationState this[string clip] => states[clip];

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { length = clip.length };
            defaultClip = defaultClip ?? newName;
        }

        /// <summary>
        /// Only prints; unlike Unity, the state's time does not advance with frames and the clip
        /// never ends by itself.
        /// </summary>
        public void Play()
        {
            AnimationState state = states[defaultClip];
            Console.WriteLine(name + ": animation " + defaultClip + " played (speed " + state.speed + ", time " + state.time + ")");
        }

        /// <summary>
        /// Only prints; Unity's Stop also rewinds the animation to its start.
        /// </summary>
        public void Stop() => Console.WriteLine(name + ": animation stopped");
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => Console.WriteLine(name + ": " + clip.name + " played");

        public void Pause() => Console.WriteLine(name + ": " + clip.name + " paused");

        public void UnPause() => Console.WriteLine(name + ": " + clip.name + " resumed");

        public void PlayOneShot(AudioClip sound) => Console.WriteLine(name + ": " + sound.name + " played");
    }

    public class SerializeField : Attribute
    {
    }

    public class AsyncOperation
    {
        public bool isDone, allowSceneActivation = true;
        public float progress;
        internal string scene;
    }

    // Keeps ints; Save writes them to PlayerPrefs.txt in the working directory, which the first use reads back.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> stored;

        static Dictionary<string, int> Values => stored ??= File.Exists("PlayerPrefs.txt")
            ? File.ReadAllLines("PlayerPrefs.txt").Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => Values[key] = value;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void Save() => File.WriteAllLines("PlayerPrefs.txt", Values.Select(p => p.Key + "=" + p.Value));

        public static void DeleteAll() => Values.Clear();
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
        public float fillAmount = 1;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;

        public void AddListener(Action call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.loading = new AsyncOperation { scene = sceneName };
    }
}
