/*
 * Runs the editor's forms against files in a fresh temporary working folder for each test. The tag
 * list, the day files under Data and TotalConfig.ini all land there. Dispose restores the folder
 * and DataEditConfig's statics. Parallel runs are off because tests share the process's current
 * folder and those statics. The modal helper drives dialogs that ShowDialog would otherwise block
 * on.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using AutoLib;
using AutoLibLocal;
using DataEdit;
using NetTools;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs in a folder of its own, holding the tag list A, B (inactive), C and the analog X.
/// </summary>
public class DataEditTests : IDisposable
{
    /// <summary>
    /// The current folder and the config statics are process-wide, so they are kept here to be put
    /// back in Dispose.
    /// </summary>
    private readonly string oldFolder = Environment.CurrentDirectory;
    private readonly Font oldFont = DataEditConfig.fEditFont;
    private readonly int oldMode = DataEditConfig.nBasicEditMode;

    public DataEditTests()
    {
        Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        // B has act 0, so it is the inactive tag. X is ANALOG, so a DIGITAL list holds A, B and C
        // only.
        File.WriteAllLines("TagList.txt", new string[] { "DIGITAL,A,1,Pump,1,0,,,0", "ANALOG,X,1,Flow,0,0,,,0", "DIGITAL,B,0,Valve,0,1,V1,,1", "DIGITAL,C,1,Fan,0,0,,,0" });
        // An English UI culture makes Tools.IsLangKorean and IsLangChinese return false.
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
    }

    public void Dispose()
    {
        Environment.CurrentDirectory = oldFolder;
        DataEditConfig.fEditFont = oldFont;
        DataEditConfig.nBasicEditMode = oldMode;
    }

    /// <summary>The view as the program starts it, with its list and its keys within reach.</summary>
    private class View : ViewDiTag
    {
        public View(string tag) : base(tag)
        {
            // Showing the form loads it and lays it out, so the list has a real size and row
            // count.
            Show();
        }

        public ControlListView list
        {
            // The cast throws if the list is not the first child of the view's first control.
            get { return (ControlListView)Controls[0].Controls[0]; }
        }

        public void key(Keys k)
        {
            // Calls the handler directly, so no focus or real key message is needed.
            OnKeyDown(new KeyEventArgs(k));
        }
    }

    /// <summary>Runs open, which must show a T, and act on that T while it is shown; then closes it.</summary>
    private static void modal<T>(Action open, Action<T> act) where T : Form
    {
        // A failure inside act is caught so the dialog is still closed; it is then rethrown on the
        // test's own path after open returns.
        Exception failure = null;
        bool shown = false;
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 50;
        // ShowDialog inside open runs a message loop, and that loop fires this timer every 50 ms.
        timer.Tick += delegate
        {
            // "is T" also matches subclasses, so modal<DialogDiData> catches both the minute and
            // the hour editor.
            foreach (Form f in Application.OpenForms)
                if (f is T && f.Visible)
                {
                    // Stopped first so act runs on one form, once.
                    timer.Stop();
                    shown = true;
                    try { act((T)f); } catch (Exception e) { failure = e; }
                    // Closing ends ShowDialog, which lets open return.
                    f.Close();
                    return;
                }
        };
        timer.Start();
        open();
        timer.Dispose();
        if (failure != null)
            throw new Exception(failure.Message, failure);
        Assert.True(shown, typeof(T).Name + " was not shown");
    }

    private static bool rowHas(Bitmap b, ControlListView list, int row, Color c)
    {
        // Scans the pixel rows of visible row number row below the header; row 0 is the first row
        // drawn, not necessarily list index 0.
        for (int y = list.headHeight + row * list.fontY; y < list.headHeight + (row + 1) * list.fontY; y++)
            for (int x = 0; x < b.Width; x++)
                if (b.GetPixel(x, y).ToArgb() == c.ToArgb())
                    return true;
        return false;
    }

    [Fact]
    public void ViewListsTheDiTagsAndOpensOnTheNamedTag()
    {
        using (View v = new View("B"))
        {
            // A, B and C: the analog X is not listed.
            Assert.Equal(3, v.list.listHap);
            // B is index 1 in the file order A, B, C.
            Assert.Equal(1, v.list.currPos);
            Assert.Equal("Hand Input", ((ControlListViewHeader)v.list.header[7]).text);
            Bitmap b = new Bitmap(v.list.Width, v.list.Height);
            v.list.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
            Assert.True(rowHas(b, v.list, 0, SharedData.colorTotal.TAG));
            // B is drawn in the inactive colour and not in the tag colour.
            Assert.True(rowHas(b, v.list, 1, SharedData.colorTotal.INACTIVE));
            Assert.False(rowHas(b, v.list, 1, SharedData.colorTotal.TAG));
        }
        // X is not in the DI list, so the start position is -1; move keeps it within the list,
        // giving row 0.
        using (View v = new View("X"))
            Assert.Equal(0, v.list.currPos);
    }

    [Fact]
    public void ChangedColumnWidthIsKeptAfterTheMenusClose()
    {
        using (View v = new View(null))
        {
            ((ControlListViewHeader)v.list.header[2]).width = 200;
            // Menu item 6 closes the view, and the widths are then kept under TotalConfig.ini in
            // the test folder for the next view to load.
            v.list.contextMenu.MenuItems[6].PerformClick();
            Assert.False(v.Visible);
        }
        using (View v = new View(null))
        {
            Assert.Equal(200, ((ControlListViewHeader)v.list.header[2]).width);
            Assert.Equal(100, ((ControlListViewHeader)v.list.header[1]).width);
        }
    }

    [Fact]
    public void ConfigOkSetsTheModeAndRedrawsTheListInTheNewFont()
    {
        Font big = new Font(FontFamily.GenericSansSerif, 24);
        using (View v = new View("A"))
        {
            int rowHeight = v.list.fontY;
            // F9 opens the settings dialog.
            modal<DialogDataEditConfig>(() => v.key(Keys.F9), d =>
            {
                d.comboMode.SelectedIndex = (int)EnumDataEditBasicEditMode.HOURDATA;
                d.font = big;
                d.buttonOK.PerformClick();
            });
            Assert.Equal((int)EnumDataEditBasicEditMode.HOURDATA, DataEditConfig.nBasicEditMode);
            Assert.Same(big, DataEditConfig.fEditFont);
            // The view's editFontChanged handler hands the new font to the list, so its row height
            // grows.
            Assert.Same(big, v.list.font);
            Assert.True(v.list.fontY > rowHeight);
            // With HOURDATA as the mode, Enter opens the hour editor.
            modal<DialogDiHourDataEdit>(() => v.key(Keys.Enter), d => { });
        }
    }

    [Theory]
    [InlineData(Keys.F7, 60)]
    [InlineData(Keys.F8, 1)]
    public void EditorSavesADayAndShowsItAgainForThatTagAndDayOnly(Keys key, int columns)
    {
        using (View v = new View("C"))
        {
            modal<DialogDiData>(() => v.key(key), d =>
            {
                Assert.Equal(columns, d.grid.ColumnCount);
                d.grid[0, 3].Value = "1";
                // In the minute editor this cell is minute 20*60+59 = 1259 of the day; in the hour
                // editor it is hour 20.
                d.grid[columns - 1, 20].Value = "0";
                Assert.Null(d.save());
            });
            modal<DialogDiData>(() => v.key(key), d =>
            {
                Assert.Equal("C", d.tag);
                Assert.Equal("1", d.grid[0, 3].Value);
                Assert.Equal("0", d.grid[columns - 1, 20].Value);
                // Changing the day reloads the grid; the next day has no file, so its values read
                // as null and convert to "".
                d.dateDay.Value = d.dateDay.Value.AddDays(1);
                Assert.Equal("", Convert.ToString(d.grid[0, 3].Value));
                d.dateDay.Value = d.dateDay.Value.AddDays(-1);
                // Index 0 is tag A, whose day was never saved.
                d.comboTag.SelectedIndex = 0;
                Assert.Equal("", Convert.ToString(d.grid[0, 3].Value));
            });
        }
    }

    [Fact]
    public void EditorRefusesAValueOtherThanZeroOneOrEmpty()
    {
        using (DialogDiMinDataEdit d = new DialogDiMinDataEdit("A"))
        {
            d.tagListDi = TagLib.GetTagList(EnumTagType.DIGITAL);
            d.Show();
            d.grid[1, 2].Value = "1";
            // Column 7 of row 4 is the message's "04:07"; save returns before writing, so the
            // valid cell is not stored either.
            d.grid[7, 4].Value = "5";
            Assert.Contains("04:07", d.save());
            // Cell [1, 2] is minute 2*60+1 = 121; null means no file was written for the day.
            Assert.Null(DiDataStore.Read("A", d.dateDay.Value.Date, false)[121]);
        }
    }

    [Fact]
    public void TextSaveLoadCopiesADayToAnotherTag()
    {
        string[] values = new string[1440];
        values[0] = "1";
        values[61] = "0";
        values[1439] = "1";
        DiDataStore.Write("A", DateTime.Today, false, values);
        using (View v = new View("A"))
            modal<DialogDiTextSaveLoad>(() => v.key(Keys.F2), d =>
            {
                d.saveText("a.txt");
                // Index 2 is tag C, so the load writes A's day into C.
                d.comboTag.SelectedIndex = 2;
                Assert.Null(d.loadText("a.txt"));
            });
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd") + " 01:01 0", File.ReadAllLines("a.txt")[1]);
        // Null entries are written as empty lines and read back as "".
        Assert.Equal(Array.ConvertAll(values, s => s ?? ""), DiDataStore.Read("C", DateTime.Today, false));
    }

    [Theory]
    [InlineData("2026-12-01 24:00 1")]
    [InlineData("2026-12-01 00:07 2")]
    [InlineData("2026-12-01 00:07")]
    public void TextLoadRefusesAFileWithABrokenLineAndStoresNothing(string broken)
    {
        File.WriteAllLines("bad.txt", new string[] { "2026-12-01 00:05 1", broken });
        using (DialogDiTextSaveLoad d = new DialogDiTextSaveLoad("A"))
        {
            d.tagListDi = TagLib.GetTagList(EnumTagType.DIGITAL);
            d.Show();
            Assert.Contains("Line 2", d.loadText("bad.txt"));
        }
        // The valid first line was for 00:05 (index 5); it stays unstored because the broken line
        // stops the whole load.
        Assert.Null(DiDataStore.Read("A", new DateTime(2026, 12, 1), false)[5]);
    }
}
