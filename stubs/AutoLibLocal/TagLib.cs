// Stand-in for the maker's AutoLibLocal tag library, which reads the plant's tag table and can't be
// had here. The table is TagList.txt in the working folder, one tag a line, fields split by commas:
// type (as EnumTagType), tag, act, description, file save (0/1), alarm (0/1), out1, out2, protect flags.
using System.Collections.Generic;
using System.IO;
using AutoLib;

namespace AutoLibLocal
{
    public class TagPublicClass
    {
        public int act;
        public string tag;
        public string description;
    }

    public class TagDiClass : TagPublicClass
    {
        public int bFileSave;
        public int alarm;
        public string sSubOutDigital1;
        public string sSubOutDigital2;
        public int wProtectFlags;
    }

    public struct TagListStruct
    {
        public string tag;
        public TagPublicClass data;
    }

    public class TagLib
    {
        /// <summary>The tags of the type in the file's order, read anew on each call; none without the file.</summary>
        public static TagListStruct[] GetTagList(EnumTagType type)
        {
            List<TagListStruct> list = new List<TagListStruct>();
            if (!File.Exists("TagList.txt"))
                return list.ToArray();
            foreach (string line in File.ReadAllLines("TagList.txt"))
            {
                string[] f = line.Split(',');
                if (f.Length < 9 || f[0].Trim() != type.ToString())
                    continue;
                TagDiClass di = new TagDiClass();
                di.tag = f[1].Trim();
                di.act = int.Parse(f[2]);
                di.description = f[3].Trim();
                di.bFileSave = int.Parse(f[4]);
                di.alarm = int.Parse(f[5]);
                di.sSubOutDigital1 = f[6].Trim();
                di.sSubOutDigital2 = f[7].Trim();
                di.wProtectFlags = int.Parse(f[8]);
                TagListStruct s = new TagListStruct();
                s.tag = di.tag;
                s.data = di;
                list.Add(s);
            }
            return list.ToArray();
        }

        /// <summary>The index of tag in list, or -1.</summary>
        public static int GetTagPosOnlyList(TagListStruct[] list, string tag)
        {
            for (int i = 0; list != null && i < list.Length; i++)
                if (list[i].tag == tag)
                    return i;
            return -1;
        }

        public static TagDiClass GetStructDI(TagListStruct s)
        {
            return s.data as TagDiClass;
        }
    }
}
