// Stand-in for the maker's AutoLib, which can't be had here: the shared colours, the enums, and
// TotalConfig, which keeps a list's column widths under a section and key in TotalConfig.ini, a
// plain settings file in the working folder.
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace AutoLib
{
    public enum EnumOnOff { OFF, ON }

    public enum EnumTagType { ANALOG, DIGITAL }

    public class ColorTotal
    {
        public Color BACK = Color.Black;
        public Color INACTIVE = Color.Gray;
        public Color TAG = Color.Yellow;
        public Color DESCRIPTION = Color.Cyan;
        public Color TEXT = Color.White;
    }

    public class SharedData
    {
        public static ColorTotal colorTotal = new ColorTotal();
    }

    public class TotalConfig
    {
        private const string FILE = "TotalConfig.ini";

        /// <summary>Replaces the widths with those saved under section and key, where there are any.</summary>
        public static void AutoBaseListCtrlConfigLoad(ref int[] width, string section, string key)
        {
            List<string> lines = readLines();
            int n = find(lines, section, key);
            if (n < 0)
                return;
            string[] s = lines[n].Substring(key.Length + 1).Split(',');
            for (int i = 0; i < width.Length && i < s.Length; i++)
                int.TryParse(s[i], out width[i]);
        }

        public static void AutoBaseListCtrlConfigSave(ref int[] width, string section, string key)
        {
            List<string> lines = readLines();
            string line = key + "=" + string.Join(",", width);
            int n = find(lines, section, key);
            int head = lines.IndexOf("[" + section + "]");
            if (n >= 0)
                lines[n] = line;
            else if (head >= 0)
                lines.Insert(head + 1, line);
            else
                lines.AddRange(new string[] { "[" + section + "]", line });
            File.WriteAllLines(FILE, lines.ToArray());
        }

        private static List<string> readLines()
        {
            return File.Exists(FILE) ? new List<string>(File.ReadAllLines(FILE)) : new List<string>();
        }

        /// <summary>The line of key within section, or -1.</summary>
        private static int find(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                if (lines[i].StartsWith("["))
                    inSection = lines[i] == "[" + section + "]";
                else if (inSection && lines[i].StartsWith(key + "="))
                    return i;
            }
            return -1;
        }
    }
}
