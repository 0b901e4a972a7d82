// Stand-in for the rest of UnityEngine that the game touches: audio, rendering, animation, the cursor,
// Debug, Application and JsonUtility. Nothing is drawn or heard; what the game sets is kept so it can be read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float spatialBlend { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, even after a clip that does not loop has run out,
        /// unlike Unity.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// string.GetHashCode is randomized per process in .NET, so these ids, and those from
        /// Shader.PropertyToID, change between runs, unlike Unity's.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();

        public void SetFloat(int id, float value) { }
    }

    public static class Shader
    {
        public static int PropertyToID(string name) => name.GetHashCode();
    }

    public class Material : Object
    {
        readonly Dictionary<int, int> ints = new Dictionary<int, int>();

        public void SetInt(int nameID, int value) => ints[nameID] = value;

        public int GetInt(int nameID) => ints.TryGetValue(nameID, out var value) ? value : 0;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public Vector2[] uv { get; set; }
        public int[] triangles { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class MeshRenderer : Component
    {
        Material instance;

        // As in Unity, each renderer gets its own material on first use.
        public Material material => instance ??= new Material();
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        float groupAlpha = 1f;
        bool isInteractable = true, blocks = true;

        public float alpha { get => groupAlpha; set { CheckAlive(); groupAlpha = value; } }
        public bool interactable { get => isInteractable; set { CheckAlive(); isInteractable = value; } }
        public bool blocksRaycasts { get => blocks; set { CheckAlive(); blocks = value; } }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);

        public static void LogException(Exception exception) => Console.Error.WriteLine($"{exception.GetType().Name}: {exception.Message}");
    }

    public static class Application
    {
        // Settable here (Unity's is read-only), so that host/ and tests/ can point it at a folder of their own.
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PinAway");

        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json with IncludeFields writes public fields and public properties, whereas
        /// Unity's JsonUtility writes public and SerializeField fields and no properties.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
