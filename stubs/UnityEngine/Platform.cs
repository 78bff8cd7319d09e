// Stand-in for the Unity engine's platform services (screen, time, language, log, PlayerPrefs, Resources,
// audio sources), written for this project: no screen or audio device; sounds and URLs are printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1366; } }
        public static int height { get { return 768; } }
    }

    public static class Time
    {
        internal static double _time;

        public static float time { get { return (float)_time; } }
        public static float deltaTime { get; internal set; }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, Unknown
    }

    public static class Application
    {
        /// <summary>
        /// The language of the process's UI culture, Unknown where no member has its English name.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                var language = culture.IsNeutralCulture || culture.Parent == CultureInfo.InvariantCulture ? culture : culture.Parent;
                SystemLanguage result;
                return Enum.TryParse(language.EnglishName.Split(' ')[0], out result) ? result : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[open] " + url);
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.WriteLine("[error] " + message);
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the working folder, one key a line; Save writes the file.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, string> _values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(FileName)
                        ? File.ReadAllLines(FileName).Select(line => line.Split(new[] { '\t' }, 2)).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return HasKey(key) && int.TryParse(Values[key], out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return HasKey(key) ? Values[key] : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + p.Value));
        }

        /// <summary>
        /// Drops what was not saved, as a restart of the player would.
        /// </summary>
        internal static void Reload()
        {
            _values = null;
        }
    }

    /// <summary>
    /// Loads a file under Resources/ in the working folder: .wav gives an AudioClip, .png a Texture; null when absent.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            var file = Path.Combine("Resources", path);
            if (File.Exists(file + ".wav"))
            {
                // RIFF header: byte rate at 28, data size at 40 in a plain PCM file.
                var header = File.ReadAllBytes(file + ".wav");
                return new AudioClip { name = Path.GetFileName(path), length = (float)BitConverter.ToInt32(header, 40) / BitConverter.ToInt32(header, 28) };
            }
            if (File.Exists(file + ".png"))
            {
                // PNG IHDR: big-endian width at 16, height at 20.
                var header = File.ReadAllBytes(file + ".png");
                return new Texture { name = Path.GetFileName(path), width = ReadBigEndian(header, 16), height = ReadBigEndian(header, 20) };
            }
            return null;
        }

        private static int ReadBigEndian(byte[] bytes, int offset)
        {
            return bytes[offset] << 24 | bytes[offset + 1] << 16 | bytes[offset + 2] << 8 | bytes[offset + 3];
        }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class AnimationCurve
    {
    }

    /// <summary>
    /// Play prints the clip's name; the source plays for the clip's length of game time.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private double _endTime = -1;

        public AudioClip clip;
        public float panLevel;
        public bool playOnAwake;

        public bool isPlaying
        {
            get { return clip != null && Time._time < _endTime; }
        }

        public void Play()
        {
            if (clip != null)
            {
                Console.WriteLine("[sound] " + clip.name);
                _endTime = Time._time + clip.length;
            }
        }

        public void Stop()
        {
            _endTime = -1;
        }
    }
}
