/*
 * A fixed-size dialog with one message and an OK button, which Enter also presses.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LabelConnector
{
    /// <summary>
    /// The test print's warning that the printer's paper size differs from the label size.
    /// </summary>
    public class frmTestPrintCustomMsgBox : Form
    {
        public frmTestPrintCustomMsgBox()
        {
            Text = "Label Connector";
            ClientSize = new Size(420, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Centres on the owner form when shown with ShowDialog.
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            Controls.Add(new Label { Text = "The paper size of the selected printer does not match the label size of the template. Please set the printer's paper size to the label size.", Location = new Point(12, 12), Size = new Size(396, 50) });
            // The button's DialogResult closes a dialog shown by ShowDialog and returns OK, so no
            // Click handler is needed.
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(333, 72) };
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
