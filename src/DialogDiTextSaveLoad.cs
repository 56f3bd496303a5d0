using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using AutoLibLocal;

namespace DataEdit
{
    /// <summary>
    /// Saves a DI tag's stored minute values of a day to a text file, and loads such a file into the
    /// shown tag. A line is "yyyy-MM-dd HH:mm value" for each minute that has a value.
    /// </summary>
    public class DialogDiTextSaveLoad : DialogDiData
    {
        private const string FORMAT = "yyyy-MM-dd HH:mm";

        public DialogDiTextSaveLoad(string tag) : base(tag, 0)
        {
            Text = "DI Text Save/Load";
            addButton("Save...", new EventHandler(buttonSave_Click));
            addButton("Load...", new EventHandler(buttonLoad_Click));
            ClientSize = new System.Drawing.Size(620, 40);
        }

        public void saveText(string path)
        {
            DateTime day = dateDay.Value.Date;
            string[] v = DiDataStore.Read(tag, day, false);
            List<string> lines = new List<string>();
            for (int i = 0; i < v.Length; i++)
                if (!string.IsNullOrEmpty(v[i]))
                    lines.Add(day.AddMinutes(i).ToString(FORMAT, CultureInfo.InvariantCulture) + " " + v[i]);
            File.WriteAllLines(path, lines.ToArray());
        }

        /// <summary>
        /// Stores each line's value at its date and time for the shown tag. A file with a line of
        /// another form stores nothing: the message naming the line is returned, else null.
        /// </summary>
        public string loadText(string path)
        {
            Dictionary<DateTime, string[]> days = new Dictionary<DateTime, string[]>();
            string[] lines = File.ReadAllLines(path);
            for (int n = 0; n < lines.Length; n++)
            {
                DateTime t;
                string[] f = lines[n].Split(' ');
                if (f.Length != 3 || !isDiValue(f[2]) || !DateTime.TryParseExact(f[0] + " " + f[1], FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out t))
                    return string.Format("Line {0} is not \"{1} 0|1\": {2}", n + 1, FORMAT, lines[n]);
                if (!days.ContainsKey(t.Date))
                    days[t.Date] = DiDataStore.Read(tag, t.Date, false);
                days[t.Date][(int)t.TimeOfDay.TotalMinutes] = f[2];
            }
            foreach (KeyValuePair<DateTime, string[]> d in days)
                DiDataStore.Write(tag, d.Key, false, d.Value);
            return null;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog d = new SaveFileDialog();
            d.Filter = "Text (*.txt)|*.txt";
            d.FileName = tag + "_" + dateDay.Value.ToString("yyyyMMdd") + ".txt";
            if (d.ShowDialog(this) == DialogResult.OK)
                saveText(d.FileName);
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog d = new OpenFileDialog();
            d.Filter = "Text (*.txt)|*.txt";
            if (d.ShowDialog(this) != DialogResult.OK)
                return;
            string error = loadText(d.FileName);
            if (error != null)
                MessageBox.Show(this, error, Text);
        }
    }
}
