// Stand-in for PreviewLabs' PlayerPrefs, which can't be had here: settings kept in one text file,
// named by the environment variable PLAYERPREFS_PATH (default PlayerPrefs.txt in the working
// directory), read at first use and written by Flush.
using System;
using System.Collections.Generic;
using System.IO;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt"; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int split = line.IndexOf('=');
                            if (split > 0)
                                s_values[line.Substring(0, split)] = line.Substring(split + 1);
                        }
                }
                return s_values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

        public static bool GetBool(string key) { return Values.TryGetValue(key, out string value) && value == "True"; }

        public static void SetBool(string key, bool value) { Values[key] = value.ToString(); }

        public static void Flush()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }
}
