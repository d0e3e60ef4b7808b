// Stand-in for the rest of UnityEngine that the scripts use: time, input, logs, prefs, rendering and sound components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, unscaledDeltaTime, timeScale = 1;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Holds only ints, in memory, cleared by Host.Reset; Unity's PlayerPrefs also keeps floats
        /// and strings and saves them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public enum KeyCode { Q }

    public static class Input
    {
        /// <summary>The keys the host pressed in this frame.</summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class Screen
    {
        public static int width = 1280;
    }

    public class Material : Object { }

    public static class RenderSettings
    {
        public static float ambientIntensity = 1;
        public static Color ambientSkyColor = Color.gray;
        public static Material skybox;
        public static bool fog;
    }

    public class Light : Behaviour
    {
        public float intensity = 1, shadowStrength = 1;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class AudioSource : Behaviour { }
    public class Sprite : Object { }
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }
    public class RectTransform : Transform { }

    /// <summary>Keeps the parameters that are set; a trigger reads as a true bool.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>
        /// A trigger stays true until overwritten, where Unity resets it once a transition consumes
        /// it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0; }
    }

    /// <summary>Renderer stand-in: there are no meshes to combine.</summary>
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
