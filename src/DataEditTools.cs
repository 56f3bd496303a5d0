using System.Drawing;

namespace DataEdit
{
    /// <summary>
    /// The editor's default edit mode: the editor that Enter and a double-click open.
    /// </summary>
    public enum EnumDataEditBasicEditMode { MINDATA, HOURDATA, FILE }

    /// <summary>
    /// The editor's settings, changed in DialogDataEditConfig.
    /// </summary>
    public class DataEditConfig
    {
        public static Font fEditFont = new Font(FontFamily.GenericSansSerif, 10);
        public static int nBasicEditMode = (int)EnumDataEditBasicEditMode.MINDATA;
    }

    public class DataEditTools
    {
        public delegate void OnEventEditFontChanged();
        /// <summary>Raised when the settings dialog gave the editor a new font.</summary>
        public static event OnEventEditFontChanged editFontChanged;

        public static void callDataEditConfigDialog()
        {
            Font old = DataEditConfig.fEditFont;
            if (new DialogDataEditConfig().ShowDialog() == System.Windows.Forms.DialogResult.OK && DataEditConfig.fEditFont != old && editFontChanged != null)
                editFontChanged();
        }
    }
}
