using System;
using System.Windows.Forms;

namespace DataEdit
{
    /// <summary>
    /// The start: DataEdit.exe [TAG] opens the DI tag view on TAG's row, or on the first row.
    /// </summary>
    public class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new ViewDiTag(args.Length > 0 ? args[0] : null));
        }
    }
}
