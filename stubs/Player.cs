// Stand-in for the Unity player: the frame loop that runs the scripts' life cycle and coroutines, scene
// loading by index, input, screen, time, Application, PlayerPrefs and Handheld. Player holds what only
// the host does (register scenes, load the first, run a frame); the rest are Unity's called members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>The scenes of the build, by index: each builds its objects.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        /// <summary>The folder that Resources.Load reads from.</summary>
        public static string resources = "Resources";
        internal static int? pendingScene;
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

        /// <summary>Drops every object not kept by DontDestroyOnLoad and the Resources cache, then builds the scene.</summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject gameObject in GameObject.scene.Where(g => !g.kept).ToList())
            {
                gameObject.dead = true;
                GameObject.scene.Remove(gameObject);
            }
            Resources.cache.Clear();
            scenes[index]();
        }

        /// <summary>Takes a prefab out of the scene: it is neither updated nor found, only its clones play.</summary>
        public static GameObject Prefab(GameObject gameObject)
        {
            GameObject.scene.Remove(gameObject);
            return gameObject;
        }

        /// <summary>One frame: a scene that the last frame loaded is built, then Start where due, FixedUpdate, Update and coroutines.</summary>
        public static void Frame()
        {
            if (pendingScene is int index)
            {
                pendingScene = null;
                LoadScene(index);
            }
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour script in scripts.Where(s => Playing(s) && !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (string method in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour script in scripts.Where(s => s.started && Playing(s)))
                {
                    script.Call(method);
                }
            }
            coroutines.RemoveAll(c => c.owner.destroyed || !c.owner.gameObject.activeInHierarchy);
            foreach (var coroutine in coroutines.ToList())
            {
                if (!(coroutine.routine.Current is YieldInstruction wait && wait.keepWaiting) && !coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
            Time.realtimeSinceStartup += Time.deltaTime;
        }

        static List<MonoBehaviour> Scripts() => GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        static bool Playing(MonoBehaviour script) => script.enabled && !script.destroyed && script.gameObject.activeInHierarchy;

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add((owner, routine));
            }
        }

        /// <summary>Sends a message to every script playing in the scene, as Unity does with OnApplicationFocus.</summary>
        internal static void Broadcast(string method, object value)
        {
            foreach (MonoBehaviour script in Scripts().Where(Playing))
            {
                script.Call(method, value);
            }
        }
    }

    public class YieldInstruction
    {
        internal virtual bool keepWaiting => false;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) => until = Time.realtimeSinceStartup + time;
        internal override bool keepWaiting => Time.realtimeSinceStartup < until;
    }

    public sealed class WaitUntil : YieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
        internal override bool keepWaiting => !predicate();
    }

    /// <summary>Time runs with the frames: each frame lasts deltaTime.</summary>
    public static class Time
    {
        public static float deltaTime => 0.016f;
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];

        /// <summary>Set by the host for each frame; the mouse follows the first touch, as Unity simulates it.</summary>
        public static Touch[] touches
        {
            get => current;
            set
            {
                current = value;
                if (value.Length > 0)
                {
                    mousePosition = value[0].position;
                }
            }
        }

        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];
        public static Vector3 mousePosition { get; private set; }
    }

    public static class Application
    {
        static string dataPath;

        /// <summary>Set by the host; PlayerPrefs are read from it.</summary>
        public static string persistentDataPath
        {
            get => dataPath;
            set
            {
                dataPath = value;
                PlayerPrefs.prefs = null;
            }
        }

        public static bool isEditor => false;
    }

    /// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath on Save.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Prefs => prefs ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out string value) ? value : defaultValue;
        public static void SetString(string key, string value) => Prefs[key] = value;
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("Handheld.Vibrate (there is no device)");
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built at the end of the frame, as the next one begins.</summary>
        public static void LoadScene(int sceneBuildIndex) => Player.pendingScene = sceneBuildIndex;
    }
}
