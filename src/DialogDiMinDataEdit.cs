namespace DataEdit
{
    /// <summary>
    /// The minute data editor of a DI tag: one day's values, 24 hours by 60 minutes.
    /// </summary>
    public class DialogDiMinDataEdit : DialogDiData
    {
        public DialogDiMinDataEdit(string tag) : base(tag, 60)
        {
            Text = "DI Minute Data";
            ClientSize = new System.Drawing.Size(1000, 620);
        }
    }
}
