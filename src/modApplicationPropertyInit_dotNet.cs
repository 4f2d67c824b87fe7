/*
 * Reads an INI file beside the executable into a two-level dictionary that maps section to key to
 * value, with case-insensitive names at both levels. common_connection.getLocalData reads from it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace OBDANEX
{
    // Loads the settings of the point-of-sale program: <application>.ini in the program's folder, [SECTION] and KEY=value lines
    static class modApplicationPropertyInit_dotNet
    {
        public static Dictionary<string, Dictionary<string, string>> Settings = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public static void InitApplicationPrep(string AppName)
        {
            Dictionary<string, string> section = null;
            Settings.Clear();
            // File.ReadAllLines throws when the file is missing, and Settings then stays empty
            // after the Clear.
            foreach (string fileLine in File.ReadAllLines(Path.Combine(Application.StartupPath, AppName + ".ini")))
            {
                string line = fileLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    // A section header that repeats replaces the whole earlier section, not just
                    // its keys.
                    Settings[line.Substring(1, line.Length - 2).Trim()] = section;
                }
                else if (section != null && !line.StartsWith(";") && line.Contains("="))
                {
                    // Lines before any section, lines that start with ';' and lines without '='
                    // are skipped. The value is everything after the first '=', so "A=b=c" stores
                    // "b=c" under "A". A key that repeats keeps its last value.
                    section[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
        }
    }
}
