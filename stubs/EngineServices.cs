// Stand-in for the rest of the Unity engine that the scripts call: assets, maths, time, input,
// saved preferences, the application, sound and screen. Requests that only a real engine or phone
// could carry out (scene loads, URLs, quitting) are recorded for the host in example/ to act on.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component { public Material material; }
    public class Collider : Component { }
    public class Material : Object { }
    public class Sprite : Object { }
    public class HideInInspector : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        // As in Unity, max is left out, and an empty range gives min.
        public static int Range(int min, int max) { return max > min ? random.Next(min, max) : min; }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        internal static float time;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>The key the host holds down for the coming frame.</summary>
        public static KeyCode? keyDown;
        public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        public static int loadedLevel;
        /// <summary>The scene asked for, by build index or by name, until the host loads it.</summary>
        public static object levelToLoad;
        public static string openedURL;
        public static bool hasQuit;

        public static void LoadLevel(int index) { levelToLoad = index; }
        public static void LoadLevel(string name) { levelToLoad = name; }
        public static void LoadLevelAsync(int index) { levelToLoad = index; }
        public static void OpenURL(string url) { openedURL = url; }
        public static void Quit() { hasQuit = true; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public static class Screen { public static int sleepTimeout; }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class RenderSettings { public static Material skybox; }
}
