// Stand-in for the Unity engine's assets and saved data: Resources.Load from the game's placeholder
// files, Sprite, Texture2D, AudioClip, and PlayerPrefs kept in a file when the host sets one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        /// <summary>The game's Resources folder, copied beside the program.</summary>
        internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        // An asset named after its file, found by its path below Resources without the extension;
        // null where no such file exists.
        public static T Load<T>(string path) where T : Object, new()
        {
            string key = typeof(T).Name + ":" + path;
            Object asset;
            if (!s_Loaded.TryGetValue(key, out asset))
            {
                string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? string.Empty);
                string file = Directory.Exists(dir) ? Array.Find(Directory.GetFiles(dir), f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
                asset = file == null ? null : new T { name = Path.GetFileName(path) };
                s_Loaded[key] = asset;
            }
            return (T)asset;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> s_Ints = new Dictionary<string, int>();
        static Dictionary<string, string> s_Strings = new Dictionary<string, string>();
        static string s_Path;

        class Saved
        {
            public Dictionary<string, int> ints { get; set; }
            public Dictionary<string, string> strings { get; set; }
        }

        /// <summary>Stand-in only: the file that keeps the values across launches; null keeps them in memory.</summary>
        public static string path
        {
            get { return s_Path; }
            set
            {
                s_Path = value;
                Saved saved = value != null && File.Exists(value) ? JsonSerializer.Deserialize<Saved>(File.ReadAllText(value)) : null;
                s_Ints = saved != null ? saved.ints : new Dictionary<string, int>();
                s_Strings = saved != null ? saved.strings : new Dictionary<string, string>();
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return s_Ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return s_Strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            s_Ints[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            s_Strings[key] = value;
            Save();
        }

        static void Save()
        {
            if (s_Path != null)
                File.WriteAllText(s_Path, JsonSerializer.Serialize(new Saved { ints = s_Ints, strings = s_Strings }));
        }
    }
}
