/*
 * Plain stand-in for the Unity engine: time, input, screen, application, saved preferences
 * (a text file, so progress survives a restart), resources (text files from src/Resources, else a
 * blank placeholder), logging, GUI buttons, lightmaps and the attributes the scripts carry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode
    {
        Backspace = 8,
        Escape = 27,
        Home = 278,
        Menu = 319
    }

    /* Keys and one pointer, set by the host for a frame. */
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool mouseDown;
        static bool mouseHeld;
        static bool mouseUp;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        /// <summary>
        /// In this stub GetKeyUp reports the same keys as GetKeyDown, in the frame the host sent
        /// them, unlike Unity, where it is true only in the frame a key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return keysDown.Contains(key); }
        /// <summary>
        /// Only button 0 is tracked here, so any other button gives false, unlike Unity, which also
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        internal static void BeginFrame(List<KeyCode> keys, List<KeyValuePair<int, Vector3>> pointer)
        {
            keysDown.UnionWith(keys);
            foreach (KeyValuePair<int, Vector3> p in pointer)
            {
                mousePosition = p.Value;
                if (p.Key == 0)
                {
                    mouseDown = mouseHeld = true;
                }
                else if (p.Key == 2)
                {
                    mouseUp = true;
                    mouseHeld = false;
                }
            }
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown = mouseUp = false;
        }

        internal static void Reset()
        {
            EndFrame();
            mouseHeld = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, whatever the display, unlike Unity, where width and height
        /// give the real screen size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public enum RuntimePlatform
    {
        LinuxPlayer = 13,
        Android = 11
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>
        /// Always LinuxPlayer in this stub, so a check for Android never passes.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /* The scene is replaced at the end of the frame. */
        public static void LoadLevel(int index)
        {
            Engine.RequestLevel(index);
        }

        /// <summary>
        /// Returns nothing and acts as LoadLevel here, unlike Unity, which returns an
        /// AsyncOperation and loads in the background.
        /// </summary>
        public static void LoadLevelAsync(int index)
        {
            Engine.RequestLevel(index);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    /* Saved preferences, kept in a text file: one "key<TAB>value" line each. */
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file;

        /* Defaults to $PLAYERPREFS, else ~/.local/share/shooting-game/playerprefs.txt. */
        public static string FilePath
        {
            get
            {
                if (file == null)
                {
                    file = Environment.GetEnvironmentVariable("PLAYERPREFS");
                    if (string.IsNullOrEmpty(file))
                    {
                        file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "shooting-game", "playerprefs.txt");
                    }
                }
                return file;
            }
            set
            {
                file = value;
                values = null;
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                values[line.Substring(0, tab)] = line.Substring(tab + 1);
                            }
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// Each set rewrites the whole file at once, unlike Unity, which writes preferences to disk
        /// on Save or when the application quits.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in values)
            {
                sb.Append(pair.Key).Append('\t').Append(pair.Value).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, sb.ToString());
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string v;
            int i;
            return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /* Where the game's data files are: Resources beside the program. */
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /* Art a scene description supplies under a name (prefabs, placeholders). */
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
        }

        /* A text asset from the Resources folder, else what was registered, else a blank placeholder. */
        public static Object Load(string path)
        {
            foreach (string file in new[] { path, path + ".txt" })
            {
                string full = Path.Combine(Folder, file);
                if (File.Exists(full))
                {
                    TextAsset text = new TextAsset(File.ReadAllText(full));
                    text.name = Path.GetFileName(path);
                    return text;
                }
            }
            Object asset;
            if (assets.TryGetValue(path, out asset))
            {
                return asset;
            }
            return Engine.Asset(new GameObject(Path.GetFileName(path)));
        }

        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class GUILayout
    {
        /* True in the frame the host pressed a button of this text. */
        public static bool Button(string text)
        {
            if (Engine.guiPressed == text)
            {
                Engine.guiPressed = null;
                return true;
            }
            return false;
        }
    }

    public static class StaticBatchingUtility
    {
        /* Batching is a renderer's job: nothing to do here. */
        public static void Combine(GameObject staticBatchRoot)
        {
        }
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar;
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here, so no required component is added, unlike Unity, which adds it
        /// when the script is added to an object.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
