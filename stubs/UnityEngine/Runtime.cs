// Stand-in for the Unity engine (UnityEngine): time, logging, the application and device, saved
// settings, resources, textures, sound and the Android bridge. Device calls only print what they were asked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using BigGustave;

namespace UnityEngine
{
    /// <summary>
    /// Only three languages here, where Unity's SystemLanguage has many; a culture whose English
    /// name starts with neither English nor Thai reads as Unknown.
    /// </summary>
    public enum SystemLanguage { English, Thai, Unknown }
    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android, LinuxPlayer }
    public enum TextureFormat { RGB24, RGBA32 }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer in this stub, whatever the host; Unity reports the platform actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string identifier => "com.example.tarotreading";

        public static SystemLanguage systemLanguage =>
            Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.Unknown;

        /// <summary>The folder that PLAYER_DATA_PATH names.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYER_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "player-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// The same folder as persistentDataPath here, whereas Unity gives a separate cache folder.
        /// </summary>
        public static string temporaryCachePath => persistentDataPath;
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 720 by 1280 here; Unity reports the current screen size.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("Vibrate");
    }

    public static class WWW
    {
        public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
    }

    /// <summary>Saved settings, kept as JSON in persistentDataPath and written on each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file;

        static Dictionary<string, string> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (path != file)
                {
                    file = path;
                    values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        /// <summary>
        /// Each set rewrites the whole file at once here; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        /// <summary>
        /// Values are all stored as strings here, so GetInt also reads a number saved with
        /// SetString; Unity keeps types apart and returns the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object { }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect textureRect { get; internal set; }
    }

    /// <summary>Loads files from the Resources folder beside the program; what is absent is null.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            string[] endings = typeof(T) == typeof(Sprite) ? new[] { ".png" } : typeof(T) == typeof(AudioClip) ? new[] { ".wav" } : new[] { ".txt", ".json", ".bytes" };
            string file = endings.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
            return file == null ? null : (T)LoadFile(file);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load<T>(Path.GetRelativePath(Root, f)[..^Path.GetExtension(f).Length])).Where(o => o != null).ToArray();
        }

        static Object LoadFile(string file)
        {
            if (loaded.TryGetValue(file, out var o)) return o;
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                case ".png":
                    var tex = Texture2D.FromPng(File.ReadAllBytes(file));
                    tex.name = name;
                    o = new Sprite { name = name, texture = tex, textureRect = new Rect(0, 0, tex.width, tex.height) };
                    break;
                case ".wav": o = new AudioClip { name = name }; break;
                default: o = new TextAsset { name = name, text = File.ReadAllText(file) }; break;
            }
            return loaded[file] = o;
        }
    }

    /// <summary>A texture of real pixels, row 0 at the bottom as in Unity; PNG through BigGustave.</summary>
    public class Texture2D : Object
    {
        Color[] pixels;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipChain = false)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels(int miplevel = 0) => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
        /// <summary>
        /// Does nothing here, since pixels are used straight from the array; in Unity it uploads
        /// the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>Reads the screen, which is blank here: the region turns opaque black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < source.height && destY + y < height; y++)
                for (int x = 0; x < source.width && destX + x < width; x++)
                    pixels[(destY + y) * width + destX + x] = Color.black;
        }

        static byte Byte(float f) => (byte)Math.Round(Math.Clamp(f, 0, 1) * 255);

        public byte[] EncodeToPNG()
        {
            var builder = PngBuilder.Create(width, height, true);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[(height - 1 - y) * width + x];
                    builder.SetPixel(new Pixel(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a), false), x, y);
                }
            var stream = new MemoryStream();
            builder.Save(stream);
            return stream.ToArray();
        }

        internal static Texture2D FromPng(byte[] data)
        {
            var png = Png.Open(data);
            var tex = new Texture2D(png.Width, png.Height);
            for (int y = 0; y < png.Height; y++)
                for (int x = 0; x < png.Width; x++)
                {
                    Pixel p = png.GetPixel(x, y);
                    tex.pixels[(png.Height - 1 - y) * png.Width + x] = new Color32(p.R, p.G, p.B, p.A);
                }
            return tex;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public void Play() => Debug.Log($"Sound: {clip?.name} (loop {loop}, volume {volume})");
        public void PlayOneShot(AudioClip oneShot, float volumeScale) => Debug.Log($"Sound: {oneShot?.name} (volume {volumeScale})");
    }

    /// <summary>The Android bridge: no Java VM runs here, so each call prints itself.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) : this(className) =>
            Debug.Log($"Java: new {className}({string.Join(", ", args)})");

        protected AndroidJavaObject(string className) => this.className = className;

        public void Call(string methodName, params object[] args) => Debug.Log($"Java: {this}.{methodName}({string.Join(", ", args)})");

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Debug.Log($"Java: {className}.{methodName}({string.Join(", ", args)})");
            // Only an AndroidJavaObject result is made, named after class and method; any other
            // type gives its default, where Unity returns the Java method's value.
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + methodName + "()") : default;
        }

        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>As in Unity, the load happens at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
