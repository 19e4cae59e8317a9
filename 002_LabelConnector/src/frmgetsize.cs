using System;
using System.Drawing;
using System.Windows.Forms;

namespace LabelConnector
{
    /// <summary>
    /// Measures a text at a font size: when shown, valH and valW hold the height and width in
    /// pixels that an auto-sized label of that text takes, which the print code uses to centre
    /// rotated and wrapped text.
    /// </summary>
    public class frmgetsize : Form
    {
        public string valH;
        public string valW;
        private readonly Label lblText;

        public frmgetsize(string text, string fontSize)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(-10000, -10000);
            lblText = new Label { AutoSize = true, Text = text, Font = new Font("Arial", Convert.ToSingle(fontSize)) };
            Controls.Add(lblText);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Size size = lblText.PreferredSize;
            valH = size.Height.ToString();
            valW = size.Width.ToString();
        }
    }
}
