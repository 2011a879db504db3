using System;
using System.IO;
using System.Windows.Forms;

namespace RetroCalendar
{
    static class Program
    {
        /// <summary>
        /// The calendar file is the first argument, else calendar.xml in the user's application
        /// data folder.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string path;
            if (args.Length > 0)
            {
                path = args[0];
            }
            else
            {
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "calendar.xml");
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(path));
        }
    }
}
