// Plain stand-in of the Unity engine: Time, Input, Screen, Application, PlayerPrefs, Debug, Resources and assets,
// coroutine yields, attributes and enums. Values come from UnityEngine.Host (the Player's settings).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Home = 278,
        End = 279,
        Menu = 319
    }

    public static class Input
    {
        /// <summary>True during the frame after Host.PressKey(key).</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.keysDown.Contains(key);
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    public static class Screen
    {
        public static int width
        {
            get { return Host.ScreenWidth; }
        }

        public static int height
        {
            get { return Host.ScreenHeight; }
        }

        /// <summary>The resolutions the screen offers: the one the Player set.</summary>
        public static Resolution[] GetResolution
        {
            get
            {
                Resolution r = new Resolution();
                r.width = Host.ScreenWidth;
                r.height = Host.ScreenHeight;
                // The refresh rate is always 60 here, whatever the Player set for the screen size.
                r.refreshRate = 60;
                return new Resolution[] { r };
            }
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static RuntimePlatform platform
        {
            get { return Host.Platform; }
        }

        public static bool isWebPlayer
        {
            get { return Host.Platform == RuntimePlatform.OSXWebPlayer || Host.Platform == RuntimePlatform.WindowsWebPlayer; }
        }

        public static NetworkReachability internetReachability
        {
            // This stub always reports a local-network connection. Unity reports the device's
            // actual reachability, which may be NotReachable.
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void OpenURL(string url)
        {
            // In this stub the URL is only written to the output as a line, and no browser is
            // opened as Unity would do.
            Debug.Write("open URL: " + url);
        }

        /// <summary>Sends OnApplicationQuit to the scripts and asks the Player to end (Host.QuitRequested).</summary>
        public static void Quit()
        {
            Host.QuitRequested = true;
            Host.SendToAll("OnApplicationQuit", null);
        }

        /// <summary>A call into the page around a web player: there is none, so it does nothing.</summary>
        public static void ExternalCall(string functionName, params object[] args)
        {
        }
    }

    public static class Debug
    {
        private static readonly object gate = new object();

        internal static void Write(string line)
        {
            lock (gate)
            {
                Host.Out.WriteLine(line);
                Host.Out.Flush();
            }
        }

        public static void Log(object message)
        {
            Write(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            // The message goes to Host.Out as plain text with a "Warning: " or "Error: " prefix,
            // instead of to a console entry with its own severity as in Unity.
            Write("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Write("Error: " + message);
        }
    }

    /// <summary>Kept in Host.PrefsFile, one "type TAB key TAB value" line a key (tabs, newlines and backslashes escaped).</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        internal static void Drop()
        {
            values = null;
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(Host.PrefsFile))
                    {
                        foreach (string line in File.ReadAllLines(Host.PrefsFile, Encoding.UTF8))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length != 3)
                            {
                                continue;
                            }
                            string key = Unescape(parts[1]);
                            string text = Unescape(parts[2]);
                            if (parts[0] == "I")
                            {
                                values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                            }
                            else if (parts[0] == "F")
                            {
                                values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                values[key] = text;
                            }
                        }
                    }
                }
                return values;
            }
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "I" : pair.Value is float ? "F" : "S";
                string text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            File.WriteAllText(Host.PrefsFile, sb.ToString(), new UTF8Encoding(false));
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            // Every set writes the whole file at once. Unity keeps changes in memory until
            // PlayerPrefs.Save or the application quits.
            Save();
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            if (Values.TryGetValue(key, out value) && value is T)
            {
                return (T)value;
            }
            return defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static string GetString(string key)
        {
            return Get(key, string.Empty);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static int GetInt(string key)
        {
            return Get(key, 0);
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;

        internal TextAsset(string name, byte[] data)
        {
            this.name = name;
            this.data = data;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(data); }
        }
    }

    public class Texture : Object
    {
    }

    public class Shader : Object
    {
    }

    /// <summary>Assets under Host.ResourcesPath: a .txt file is a TextAsset, an empty .prefab file a blank prefab
    /// (a GameObject outside the scene, named after the file), a sound file an AudioClip; anything else is null.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static void Drop()
        {
            loaded.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (!loaded.TryGetValue(path, out asset))
            {
                asset = Find(path);
                loaded[path] = asset;
            }
            if (asset == null || !systemTypeInstance.IsInstanceOfType(asset))
            {
                return null;
            }
            return asset;
        }

        private static Object Find(string path)
        {
            string file = Path.Combine(Host.ResourcesPath, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(file);
            string name = Path.GetFileName(file);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string found in Directory.GetFiles(dir, name + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(found) != name)
                {
                    continue;
                }
                string ext = Path.GetExtension(found).ToLowerInvariant();
                if (ext == ".txt")
                {
                    return new TextAsset(name, File.ReadAllBytes(found));
                }
                if (ext == ".prefab" && new FileInfo(found).Length == 0)
                {
                    GameObject prefab = new GameObject(name, false);
                    prefab.isPlaceholder = true;
                    return prefab;
                }
                if (ext == ".wav" || ext == ".ogg" || ext == ".mp3")
                {
                    return AudioClip.Create(name, 0, 1, 44100, false);
                }
            }
            return null;
        }
    }

    public static class LayerMask
    {
        private static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>The layer index of the name; a name not seen before gets the next free user layer (8 on).</summary>
        public static int NameToLayer(string layerName)
        {
            lock (names)
            {
                int i = names.IndexOf(layerName);
                // Unity's NameToLayer gives -1 for a name it does not know. This stub instead
                // registers the name, padding the list with blank entries up to index 7 first, so
                // the first new name gets 8, the next 9, and so on.
                if (i < 0)
                {
                    while (names.Count < 8)
                    {
                        names.Add(string.Empty);
                    }
                    names.Add(layerName);
                    i = names.Count - 1;
                }
                return i;
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
        internal bool done;
        internal object wait;
        internal int resumeFrame;
        internal float resumeTime;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        Depth = 3,
        Nothing = 4
    }
}
