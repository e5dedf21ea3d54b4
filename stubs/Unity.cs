// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): not the engine,
// only the members that src/GuiManager.cs, the other stand-ins and the start call, doing the engine's work
// that the game relies on: objects and components, the frame loop, game time, scenes and prefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference tests false here; Unity's check is also false for a destroyed
        /// object.
        /// </summary>
        public static implicit operator bool(Object thing)
        {
            return !(thing is null);
        }
    }

    public class GameObject : Object
    {
        // The objects of the loaded scene, and those made before the first scene (scene 0), which live on.
        public static List<GameObject> all = new List<GameObject>();
        public int scene = SceneManager.GetActiveScene().buildIndex;
        public List<Component> components = new List<Component>();
        public Transform transform;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Transform parent;

        public T GetComponentInParent<T>() where T : Component
        {
            // Walks up through inactive objects too, whereas Unity's GetComponentInParent without
            // includeInactive looks only at active ones.
            for (Transform at = this; at; at = at.parent)
            {
                T found = at.GetComponent<T>();
                if (found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class MonoBehaviour : Component
    {
        class Waiting
        {
            public float due;
            public int frame;
            public string method;
            public IEnumerator routine;
        }

        List<Waiting> waiting = new List<Waiting>();
        public bool started;

        public void Call(string method, params object[] args)
        {
            MethodInfo found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object result = found?.Invoke(this, args);
            if (result is IEnumerator routine)
            {
                StartCoroutine(routine);
            }
        }

        public void Invoke(string methodName, float time)
        {
            waiting.Add(new Waiting { due = Time.time + time, frame = Engine.frameCount, method = methodName });
        }

        public void StartCoroutine(string methodName, object value)
        {
            Call(methodName, value);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Waiting step = new Waiting { routine = routine };
            if (Step(step))
            {
                waiting.Add(step);
            }
        }

        // Runs what is due: the invokes and the coroutine steps whose waits are over.
        public void RunDue()
        {
            foreach (Waiting step in waiting.ToArray())
            {
                if (step.frame < Engine.frameCount && step.due <= Time.time + 0.001f)
                {
                    if (step.method != null)
                    {
                        waiting.Remove(step);
                        Call(step.method);
                    }
                    else if (!Step(step))
                    {
                        waiting.Remove(step);
                    }
                }
            }
        }

        bool Step(Waiting step)
        {
            if (!step.routine.MoveNext())
            {
                return false;
            }
            step.frame = Engine.frameCount;
            step.due = Time.time + (step.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
            return true;
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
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

    // The player loop: each frame starts what is new, updates what is active, then runs what is due.
    public static class Engine
    {
        public static int frameCount;
        public static bool quit;

        // A fresh run: no objects, no scene, no time gone, no prefs.
        public static void Reset()
        {
            GameObject.all.Clear();
            SceneManager.active = new Scene();
            SceneManager.requested = -1;
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.pressed = KeyCode.None;
            PlayerPrefs.DeleteAll();
            quit = false;
        }

        public static void Frame(float seconds)
        {
            SceneManager.LoadRequested();
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject thing in GameObject.all.ToArray())
            {
                foreach (Component component in thing.components)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            List<MonoBehaviour> fresh = behaviours.FindAll(behaviour => !behaviour.started);
            foreach (MonoBehaviour behaviour in fresh)
            {
                // Awake waits for the next frame here, whereas Unity calls Awake on an active
                // object's new component before AddComponent returns.
                behaviour.Call("Awake");
            }
            foreach (MonoBehaviour behaviour in fresh)
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeSelf)
                {
                    behaviour.Call("Update");
                }
                // Invokes and coroutine steps run whether or not the object is active, whereas
                // Unity stops an object's coroutines when it is deactivated.
                behaviour.RunDue();
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        public static KeyCode pressed;

        public static bool GetKey(KeyCode key)
        {
            return key == pressed;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public enum RuntimePlatform
    {
        Android
    }

    public static class Application
    {
        /// <summary>
        /// Fixed in this stub, whereas Unity reports the version set in the player settings.
        /// </summary>
        public static string version = "1.0";
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static void OpenURL(string url)
        {
            Console.WriteLine("open: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return Math.Clamp(value, min, max);
        }

        public static int Max(int a, int b)
        {
            return Math.Max(a, b);
        }
    }

    public class AsyncOperation
    {
        public float progress;
    }

    public class Sprite : Object
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // What the player builds into scene n: the start says what each scene holds.
        public static Action<int> build;
        internal static Scene active;
        internal static int requested = -1;
        static AsyncOperation operation;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadSceneAsync(sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            requested = sceneBuildIndex;
            operation = new AsyncOperation();
            return operation;
        }

        // Replaces the scene's objects with those of the last scene asked for since the frame before.
        public static void LoadRequested()
        {
            if (requested < 0)
            {
                return;
            }
            // Every object made in scene 0 survives here, whereas Unity's single load destroys the
            // old scene's objects unless they are marked DontDestroyOnLoad.
            GameObject.all.RemoveAll(thing => thing.scene != 0);
            active.buildIndex = requested;
            requested = -1;
            operation.progress = 1f;
            build(active.buildIndex);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1f;
        public Sprite sprite;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
