// Stands in for the phone: Application (the data folder as persistentDataPath; not the editor),
// PlayerPrefs kept in <data folder>/PlayerPrefs.txt, AudioSource and Handheld, which print what
// the phone would play or do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath => Host.dataFolder;

        public static bool isEditor => false;

        /// <summary>
        /// The index is ignored, and scene 0 is rebuilt after the current frame whatever index is
        /// passed.
        /// </summary>
        public static void LoadLevel(int index) => Host.loadLevel = true;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        static string FilePath => Path.Combine(Host.dataFolder, "PlayerPrefs.txt");

        internal static void Load()
        {
            ints.Clear();
            strings.Clear();
            foreach (string[] line in File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split(' ', 3)) : [])
            {
                if (line[0] == "int")
                {
                    ints[line[1]] = int.Parse(line[2]);
                }
                else
                {
                    strings[line[1]] = line[2];
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            // Every set writes the file at once, unlike Unity, which writes on Save or quit.
            Save();
        }

        public static string GetString(string key) => strings.TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value)
        {
            strings[key] = value;
            Save();
        }

        public static void Save() => File.WriteAllLines(FilePath, ints.Select(p => $"int {p.Key} {p.Value}").Concat(strings.Select(p => $"string {p.Key} {p.Value}")));
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void Play()
        {
            if (!mute)
            {
                Console.WriteLine("AudioSource.Play: " + gameObject.name);
            }
        }
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("Handheld.Vibrate");
    }
}
