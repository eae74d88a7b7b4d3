// Stands in for Unity's time, input, assets, meshes, cameras, preferences and attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
    public static class Time {
        public static float time, deltaTime;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// The devices' state, set by the host.
    /// </summary>
    public static class Input {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly bool[] mouseButtons = new bool[3];

        public static float GetAxis(string axisName) {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetMouseButton(int button) {
            return mouseButtons[button];
        }
    }

    public static class PlayerPrefs {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        /// <summary>
        /// Values live only in memory and are gone when the program ends, while Unity's PlayerPrefs
        /// keep them on disk between runs.
        /// </summary>
        public static void SetInt(string key, int value) {
            ints[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0) {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }
    }

    public static class Resources {
        /// <summary>
        /// Resources/path.txt beside the program is a TextAsset; Resources/path.prefab is a new blank
        /// object named after it, since the art is missing.
        /// </summary>
        public static Object Load(string path) {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".txt")) {
                return new TextAsset { text = File.ReadAllText(file + ".txt") };
            }
            // The blank object joins the scene at once and gets Start and Update, unlike a prefab
            // Unity loads, which stays outside the scene until instantiated.
            return File.Exists(file + ".prefab") ? new GameObject(Path.GetFileName(path)) : null;
        }
    }

    public class TextAsset : Object {
        public string text;
    }

    public class TextMesh : Component {
        public string text;
        public Color color = Color.white;
    }

    public class Texture : Object {
        public int width, height;
    }

    public enum RenderTextureFormat {
        ARGB32
    }

    public class RenderTexture : Texture {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) {
            this.width = width;
            this.height = height;
        }

        public bool Create() {
            return true;
        }

        public void Release() {
        }
    }

    /// <summary>
    /// The renderer is not rebuilt: Render draws nothing.
    /// </summary>
    public class Camera : Component {
        public RenderTexture targetTexture;

        public void Render() {
        }
    }

    public class Mesh : Object {
        public Vector3[] vertices;
        public int[] triangles;
        public Vector2[] uv;
    }

    public class MeshFilter : Component {
        public Mesh mesh;
    }

    public class MeshCollider : Component {
        public Mesh sharedMesh;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute {
        /// <summary>
        /// The type is ignored, so AddComponent adds no required component here, unlike Unity,
        /// which adds it.
        /// </summary>
        public RequireComponent(Type type) {
        }
    }
}
