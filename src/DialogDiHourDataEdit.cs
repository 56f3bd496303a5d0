namespace DataEdit
{
    /// <summary>
    /// The hour data editor of a DI tag: one day's values, one for each of 24 hours.
    /// </summary>
    public class DialogDiHourDataEdit : DialogDiData
    {
        public DialogDiHourDataEdit(string tag) : base(tag, 1)
        {
            Text = "DI Hour Data";
            ClientSize = new System.Drawing.Size(560, 620);
        }
    }
}
