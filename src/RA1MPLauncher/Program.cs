using System;
using System.Windows.Forms;

namespace RA1MPLauncher
{
    static class Program
    {
        /// <summary>
        /// The launcher's own folder, which holds the programs it starts; it ends in a directory
        /// separator, since the tile handlers prepend it with none.
        /// </summary>
        public static string path = AppDomain.CurrentDomain.BaseDirectory;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LauncherForm());
        }
    }
}
