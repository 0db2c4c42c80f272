// A plain stand-in for the Unity engine, not Unity: only what the scripts in src/ call, and the frames the example runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public enum KeyCode { W, Space, Escape }
    public enum CursorLockMode { None, Locked }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Time
    {
        public static float deltaTime;
        public static double timeSinceLevelLoad;
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static bool isPlaying = true;
        public static void Quit() { isPlaying = false; Object.Log("quit"); }
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new(), heldBefore = new();
        internal static void Hold(KeyCode[] keys) { heldBefore = held; held = new(keys); }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
    }

    /// <summary>What a player would see or hear is written as a line, led by the seconds since the scene loaded.</summary>
    public class Object
    {
        public string name;
        internal static void Log(string text) => Console.WriteLine($"{Time.timeSinceLevelLoad:0.0} {text}");
    }

    /// <summary>Starts hidden, as the scenes' prompts do.</summary>
    public class GameObject : Object
    {
        public bool activeSelf { get; private set; }
        public void SetActive(bool value)
        {
            if (value != activeSelf) Log($"{name} active {value}");
            activeSelf = value;
        }
    }

    public class Animator : Object
    {
        public float speed = 1;
        public void SetTrigger(string trigger) => Log($"{name} trigger {trigger}");
    }

    public class AudioSource : Object
    {
        public float pitch = 1, volume = 1;
        public void Play() => Log($"{name} play");
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Object
    {
        private bool started;
        private readonly List<(IEnumerator routine, double due)> routines = new();

        public static void print(object message) => Log(message.ToString());

        public void StartCoroutine(string methodName) => Resume((IEnumerator)Call(methodName));

        /// <summary>One frame with these keys held: Start once before the first Update, then Update, then the coroutines that are due.</summary>
        public void Frame(KeyCode[] keys)
        {
            Input.Hold(keys);
            Time.timeSinceLevelLoad += Time.deltaTime;
            if (!started) Call("Start");
            started = true;
            Call("Update");
            foreach (var due in routines.FindAll(r => r.due <= Time.timeSinceLevelLoad))
            {
                routines.Remove(due);
                Resume(due.routine);
            }
        }

        private void Resume(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((routine, Time.timeSinceLevelLoad + ((WaitForSeconds)routine.Current).seconds));
        }

        private object Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
    }
}

namespace UnityEngine.UI
{
    public class Slider : Object
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene that replaces the running one after this frame, if any.</summary>
        public static int? loading;

        public static void LoadScene(int sceneBuildIndex)
        {
            loading = sceneBuildIndex;
            Object.Log($"load scene {sceneBuildIndex}");
        }
    }
}
