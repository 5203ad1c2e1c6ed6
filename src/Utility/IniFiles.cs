using System.Collections.Generic;
using System.IO;

namespace Utility
{
    /// <summary>
    /// Reads and writes the gauge's ini file, ApplicationSettings.iniPathInstrument, as plain
    /// "[Section]" and "Key=Value" lines.
    /// </summary>
    public static class IniFiles
    {
        /// <summary>
        /// The folder that holds the program.
        /// </summary>
        public static string GetInstrumentDataFilePath(string programPath)
        {
            return Path.GetDirectoryName(Path.GetFullPath(programPath));
        }

        /// <summary>
        /// The key's value, or null when the file, the section or the key is absent.
        /// </summary>
        public static string ReadInstrumentIni(string section, string key)
        {
            List<string> lines = readLines();
            int start = lines.IndexOf("[" + section + "]");
            for (int i = start + 1; start >= 0 && i < lines.Count && !lines[i].StartsWith("["); i++)
            {
                if (lines[i].StartsWith(key + "="))
                    return lines[i].Substring(key.Length + 1);
            }
            return null;
        }

        /// <summary>
        /// Writes the key's value, creating the file and its folder when missing. A null key
        /// removes the whole section.
        /// </summary>
        public static void WriteInstrumentIni(string section, string key, string value)
        {
            List<string> lines = readLines();
            int start = lines.IndexOf("[" + section + "]");
            if (start < 0)
            {
                start = lines.Count;
                lines.Add("[" + section + "]");
            }
            int end = start + 1;
            while (end < lines.Count && !lines[end].StartsWith("["))
                end++;

            if (key == null)
                lines.RemoveRange(start, end - start);
            else
            {
                int at = lines.FindIndex(start, end - start, line => line.StartsWith(key + "="));
                if (at >= 0)
                    lines[at] = key + "=" + value;
                else
                    lines.Insert(end, key + "=" + value);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(ApplicationSettings.iniPathInstrument));
            File.WriteAllLines(ApplicationSettings.iniPathInstrument, lines);
        }

        private static List<string> readLines()
        {
            if (!File.Exists(ApplicationSettings.iniPathInstrument))
                return new List<string>();
            return new List<string>(File.ReadAllLines(ApplicationSettings.iniPathInstrument));
        }
    }
}
