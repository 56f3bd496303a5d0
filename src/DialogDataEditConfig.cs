/*
 * Shows the current edit font and default edit mode from the static DataEditConfig, and lets the
 * user change both without touching those statics until OK. The font button runs a FontDialog that
 * only replaces the dialog's own font field. The OK button's Click handler copies that field and
 * the combo's index into DataEditConfig. DataEditTools.callDataEditConfigDialog then raises
 * editFontChanged only if, after OK, fEditFont is a different Font object from before.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataEdit
{
    /// <summary>
    /// The editor's settings: the edit font and the default edit mode. OK stores both in
    /// DataEditConfig; Cancel changes nothing.
    /// </summary>
    public class DialogDataEditConfig : Form
    {
        /// <summary>
        /// Starts as the very object held in DataEditConfig.fEditFont, so an OK without picking a
        /// new font stores the same reference and callDataEditConfigDialog's reference comparison
        /// raises no font event.
        /// </summary>
        public Font font = DataEditConfig.fEditFont;
        public ComboBox comboMode = new ComboBox();
        public Button buttonOK = new Button();
        private Label labelFont = new Label();

        public DialogDataEditConfig()
        {
            Text = "Config";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 110);

            labelFont.SetBounds(10, 14, 190, 20);
            Button buttonFont = new Button();
            buttonFont.Text = "Font...";
            buttonFont.SetBounds(210, 10, 80, 24);
            buttonFont.Click += new EventHandler(buttonFont_Click);

            comboMode.DropDownStyle = ComboBoxStyle.DropDownList;
            comboMode.Items.AddRange(new object[] { "Minute data", "Hour data", "File" });
            // The items are in the order of EnumDataEditBasicEditMode (MINDATA, HOURDATA, FILE),
            // so the stored mode is used directly as the index; a stored value outside 0..2 makes
            // this setter throw.
            comboMode.SelectedIndex = DataEditConfig.nBasicEditMode;
            comboMode.SetBounds(10, 44, 280, 24);

            buttonOK.Text = "OK";
            // With a DialogResult set, the click closes the modal dialog with OK; the Click
            // handler still runs first, so the settings are stored before ShowDialog returns.
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.SetBounds(130, 78, 75, 24);
            buttonOK.Click += new EventHandler(buttonOK_Click);
            Button buttonCancel = new Button();
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.SetBounds(215, 78, 75, 24);

            // Enter presses OK and so stores the settings too; Esc gives Cancel and stores
            // nothing.
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { labelFont, buttonFont, comboMode, buttonOK, buttonCancel });
            showFont();
        }

        private void showFont()
        {
            labelFont.Text = font.Name + ", " + font.SizeInPoints + "pt";
        }

        private void buttonFont_Click(object sender, EventArgs e)
        {
            FontDialog d = new FontDialog();
            // Opens the font picker on the font chosen so far, not on the stored one.
            d.Font = font;
            // Cancelling the picker keeps the previous choice and the label unchanged.
            if (d.ShowDialog(this) != DialogResult.OK)
                return;
            // Only this dialog's field changes here; DataEditConfig is written on OK alone.
            font = d.Font;
            showFont();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DataEditConfig.fEditFont = font;
            // A DropDownList combo whose index was set in the constructor always yields one of
            // 0..2 here.
            DataEditConfig.nBasicEditMode = comboMode.SelectedIndex;
        }
    }
}
