// Stand-in for the engine's platform side (UnityEngine): log, time, screen, input, camera, the
// renderer's objects (nothing is drawn: captures read a blank screen), textures through the served
// image packages, animation clips run as registered by the host, and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Writes to standard error, unlike Unity, which sends messages to its console and log
        /// file.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);

        public static void LogException(Exception exception)
        {
            Engine.errors.Add(exception);
            Console.Error.WriteLine(exception);
        }
    }

    public static class Application
    {
        public static bool quitRequested;

        /// <summary>The folder in PERSISTENT_DATA_PATH, else the engine's default folder.</summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "DefaultCompany", "Assembly-CSharp");

        public static void Quit() => quitRequested = true;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at 1/60 of a second in this stub; in Unity it is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static int frameCount { get; internal set; }
    }

    /// <summary>The host sets the pointer; a press counts as "down" for the frame that follows.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool held, down;

        /// <summary>
        /// Only button 0 is tracked here; Unity also reports the right and middle buttons, 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static void Press() { held = true; down = true; }
        public static void Release() => held = false;
        internal static void EndFrame() => down = false;
        internal static void Reset() { held = down = false; mousePosition = Vector3.zero; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public RenderTexture targetTexture;

        /// <summary>
        /// Takes the first active, enabled camera, while Unity takes the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.FindAll<Camera>().FirstOrDefault(c => c.isActiveAndEnabled);

        /// <summary>
        /// An empty body, so no image is made, unlike Unity, which renders the camera's view at
        /// once.
        /// </summary>
        public void Render() { }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unitsPerPixel = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        internal Renderer owner;
    }

    /// <summary>Like the engine, each renderer gets its own material the first time it is asked for.</summary>
    public class Renderer : Component
    {
        Material shared;

        public Material material
        {
            get
            {
                if (shared == null || shared.owner != this) shared = new Material { color = shared?.color ?? Color.white, owner = this };
                return shared;
            }
            set => shared = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public float pixelsPerUnit;

        public Bounds bounds => new Bounds(new Vector3((0.5f - pivot.x) * rect.width / pixelsPerUnit, (0.5f - pivot.y) * rect.height / pixelsPerUnit, 0),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
            => new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class RenderTexture : Object
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { }
    }

    /// <summary>Pixels run from the bottom-left corner, as in the engine.</summary>
    public class Texture2D : Object
    {
        public int width, height;
        Color[] pixels;

        public Texture2D(int width, int height) { Resize(width, height); }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        void Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }

        /// <summary>Nothing is rendered, so the screen read is blank (black).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.black;
        }

        public void Apply() { }

        public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];

        /// <summary>Decodes a PNG or JPG file's bytes through StbImageSharp.</summary>
        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult image;
            try { image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            Resize(image.Width, image.Height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
                }
            return true;
        }

        /// <summary>Encodes through StbImageWriteSharp.</summary>
        public byte[] EncodeToPNG()
        {
            byte[] data = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    int i = ((height - 1 - y) * width + x) * 4;
                    data[i] = ToByte(c.r); data[i + 1] = ToByte(c.g); data[i + 2] = ToByte(c.b); data[i + 3] = ToByte(c.a);
                }
            using MemoryStream stream = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        static byte ToByte(float c) => (byte)Math.Round(Math.Clamp(c, 0f, 1f) * 255);
    }

    public static class ScreenCapture
    {
        /// <summary>Writes the blank screen as a PNG of screen size.</summary>
        public static void CaptureScreenshot(string filename)
        {
            Texture2D screen = new Texture2D(Screen.width, Screen.height);
            screen.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            string folder = Path.GetDirectoryName(filename);
            if (folder != "") Directory.CreateDirectory(folder);
            File.WriteAllBytes(filename, screen.EncodeToPNG());
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Does nothing and returns an operation that is already done, while Unity frees the assets
        /// that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    /// <summary>Play and SetBool run the clip that the host registered under that name.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, Func<IEnumerator>> clips = new Dictionary<string, Func<IEnumerator>>();

        public void Play(string stateName) => Run(stateName);

        public void SetBool(string name, bool value)
        {
            if (value) Run(name);
        }

        void Run(string name)
        {
            if (clips.TryGetValue(name, out Func<IEnumerator> clip)) Engine.StartCoroutine(this, clip());
        }
    }

    public class YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone => true;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scene is built by the host at the end of the frame.</summary>
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.pendingScene = sceneName;
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}
