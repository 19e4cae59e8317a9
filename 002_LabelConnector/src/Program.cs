/*
 * Starts the program: it makes sure the data folders and the template folder named by the
 * groupOrderdate setting exist, then runs the main screen, whose closing ends the process.
 */
using System;
using System.IO;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("LabelConnector.Tests")]

namespace LabelConnector
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its dialogs and clipboard.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Folders the program writes into without creating them.
            foreach (string folder in new[] { "%appdata%\\QuickBooks Label Connector\\Macros", "%appdata%\\QuickBooks Label Connector\\ZPLFormat", "%appdata%\\QuickBooks Label Connector\\TemplateImageslist", new QBConfiguration().GetLabelConfigSettings("groupOrderdate") })
                if (folder != "")
                    Directory.CreateDirectory(Environment.ExpandEnvironmentVariables(folder));
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmBuildAssemblyMainScreen());
        }
    }
}
