using System;
using System.Windows.Forms;

namespace LabelConnector
{
    /// <summary>
    /// The main screen: it opens the macro screen, which closes this screen when it closes.
    /// </summary>
    public class frmBuildAssemblyMainScreen : Form
    {
        public frmBuildAssemblyMainScreen()
        {
            Name = "frmBuildAssemblyMainScreen";
            Text = "Label Connector";
            Shown += (sender, e) => Frmbuildassemblysettings.GetInstance().Show(this);
        }
    }
}
