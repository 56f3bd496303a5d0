using System;
using System.Drawing;
using System.Windows.Forms;
using AutoLibLocal;

namespace DataEdit
{
    /// <summary>
    /// What the DI data dialogs share: the tag, switchable to any tag of tagListDi and starting on
    /// the given one, and the day. With columns above 0 it is an editor of the tag's stored values
    /// of that day: 24 rows (hours) of columns values each, saved with Save.
    /// </summary>
    public class DialogDiData : Form
    {
        public AutoLibLocal.TagListStruct[] tagListDi;
        public ComboBox comboTag = new ComboBox();
        public DateTimePicker dateDay = new DateTimePicker();
        public DataGridView grid;
        private FlowLayoutPanel panelTop = new FlowLayoutPanel();
        private string startTag;
        private int columns;

        public DialogDiData(string tag, int columns)
        {
            startTag = tag;
            this.columns = columns;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            panelTop.Dock = DockStyle.Top;
            panelTop.AutoSize = true;
            comboTag.DropDownStyle = ComboBoxStyle.DropDownList;
            comboTag.Width = 160;
            dateDay.Format = DateTimePickerFormat.Short;
            panelTop.Controls.Add(comboTag);
            panelTop.Controls.Add(dateDay);
            if (columns > 0)
            {
                grid = new DataGridView();
                grid.Dock = DockStyle.Fill;
                grid.AllowUserToAddRows = false;
                grid.ColumnCount = columns;
                grid.RowCount = 24;
                grid.RowHeadersWidth = 50;
                for (int i = 0; i < columns; i++)
                {
                    grid.Columns[i].HeaderText = columns == 1 ? "Value" : i.ToString("00");
                    grid.Columns[i].Width = columns == 1 ? 80 : 28;
                }
                for (int i = 0; i < 24; i++)
                    grid.Rows[i].HeaderCell.Value = i.ToString("00");
                Controls.Add(grid);
                addButton("Save", new EventHandler(buttonSave_Click));
            }
            CancelButton = addButton("Close", new EventHandler(buttonClose_Click));
            Controls.Add(panelTop);
        }

        protected Button addButton(string text, EventHandler click)
        {
            Button b = new Button();
            b.Text = text;
            b.Click += click;
            panelTop.Controls.Add(b);
            return b;
        }

        public string tag
        {
            get { return comboTag.Text; }
        }

        /// <summary>A stored DI value is 0 or 1; an empty one is no value.</summary>
        protected static bool isDiValue(string s)
        {
            return s == "0" || s == "1";
        }

        protected override void OnLoad(EventArgs e)
        {
            if (tagListDi != null)
                foreach (TagListStruct t in tagListDi)
                    comboTag.Items.Add(t.tag);
            comboTag.SelectedIndex = TagLib.GetTagPosOnlyList(tagListDi, startTag);
            if (columns > 0)
            {
                comboTag.SelectedIndexChanged += new EventHandler(dayOrTagChanged);
                dateDay.ValueChanged += new EventHandler(dayOrTagChanged);
                showData();
            }
            base.OnLoad(e);
        }

        private void dayOrTagChanged(object sender, EventArgs e)
        {
            showData();
        }

        /// <summary>Shows the stored values of the shown tag and day.</summary>
        private void showData()
        {
            string[] v = DiDataStore.Read(tag, dateDay.Value.Date, columns == 1);
            for (int i = 0; i < v.Length; i++)
                grid[i % columns, i / columns].Value = v[i];
        }

        /// <summary>
        /// Stores the shown values for the shown tag and day. A cell that is not 0, 1 or empty
        /// stores nothing: its message is returned, else null.
        /// </summary>
        public string save()
        {
            grid.EndEdit();
            string[] v = new string[24 * columns];
            for (int i = 0; i < v.Length; i++)
            {
                v[i] = Convert.ToString(grid[i % columns, i / columns].Value).Trim();
                if (v[i] != "" && !isDiValue(v[i]))
                    return string.Format("{0:00}:{1:00}: '{2}' is not 0, 1 or empty.", i / columns, i % columns, v[i]);
            }
            DiDataStore.Write(tag, dateDay.Value.Date, columns == 1, v);
            return null;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            string error = save();
            if (error != null)
                MessageBox.Show(this, error, Text);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
