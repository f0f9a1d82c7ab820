using System;
using System.IO;

namespace MetroFramework.Demo
{
    /// <summary>
    /// Reads Windows profile files: "[Section]" lines followed by "Key=Value" lines.
    /// </summary>
    public class INI
    {
        /// <summary>
        /// Returns the trimmed value of Key in Section of the file at Path, matching both names
        /// without regard to case, or "" when the file, the section or the key is missing.
        /// </summary>
        public string IniReadValue(string Section, string Key, string Path)
        {
            if (!File.Exists(Path))
                return "";
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(Path))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int equals = line.IndexOf('=');
                if (inSection && equals > 0 && string.Equals(line.Substring(0, equals).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(equals + 1).Trim();
            }
            return "";
        }
    }
}
