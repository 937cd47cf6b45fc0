using System;
using System.Windows.Forms;

namespace NotaDeEntrega.DA
{
    /// <summary>
    /// Only sets up Windows Forms rendering and opens no form, so the process exits right away.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
