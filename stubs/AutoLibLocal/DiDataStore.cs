// Stand-in for the plant's data store, which can't be had here: a DI tag's stored minute (1440) or
// hour (24) values of one day, each "0", "1" or empty (no value), one a line in the text file
// Data/<tag>_<yyyyMMdd>.min or .hour of the working folder. A day never saved reads as empty.
using System;
using System.IO;

namespace AutoLibLocal
{
    public class DiDataStore
    {
        public static string[] Read(string tag, DateTime day, bool hour)
        {
            string path = fileName(tag, day, hour);
            return File.Exists(path) ? File.ReadAllLines(path) : new string[hour ? 24 : 1440];
        }

        public static void Write(string tag, DateTime day, bool hour, string[] values)
        {
            Directory.CreateDirectory("Data");
            File.WriteAllLines(fileName(tag, day, hour), values);
        }

        private static string fileName(string tag, DateTime day, bool hour)
        {
            return Path.Combine("Data", tag + "_" + day.ToString("yyyyMMdd") + (hour ? ".hour" : ".min"));
        }
    }
}
