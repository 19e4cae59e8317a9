/*
 * Declares two data-only classes whose properties are all public, settable strings with no logic,
 * validation or conversion, so each starts as null until assigned. LineCheck holds identity, image
 * path, size, orientation and position values. TextandBarcodeCheck holds data source, barcode,
 * wrapping, font and alignment values.
 */
using System.Drawing.Printing;
using System.Windows.Forms;

namespace LabelConnector
{
    public class LineCheck
    {

        public string Id { get; set; }
        public string fieldtype { get; set; }
        public string fieldname { get; set; }
        public string imgpath { get; set; }
        public string resizeimgpath { get; set; }
        public string orientation { get; set; }
        public string imgwidth { get; set; }
        public string imgheight { get; set; }
        /// <summary>
        /// Sizes and positions are held as text, so no numeric range or format is enforced on them
        /// here.
        /// </summary>
        public string xposition { get; set; }

        public string yposition { get; set; }
        /// <summary>
        /// The original positions are separate properties from xposition and yposition, and nothing
        /// keeps the two pairs in step.
        /// </summary>
        public string xoriginalposition { get; set; }
        public string yoriginalposition { get; set; }
        public string imagestring { get; set; }

    }

    public class TextandBarcodeCheck
    {

        public string Id { get; set; }
        public string fieldtype { get; set; }
        public string fieldname { get; set; }
        public string datasource { get; set; }
        public string datasourcetext { get; set; }
        public string testdata { get; set; }
        public string barcodetype { get; set; }
        public string wordwrap { get; set; }
        public string linebreak { get; set; }
        public string orientation { get; set; }
        public string imgwidth { get; set; }
        public string imgheight { get; set; }
        public string imgnewwidth { get; set; }
        public string xposition { get; set; }
        public string yposition { get; set; }
        public string fontsize { get; set; }
        public string delimiter { get; set; }
        /// <summary>
        /// Like LineCheck, this keeps current and original coordinates side by side as independent
        /// strings.
        /// </summary>
        public string xoriginalposition { get; set; }
        public string yoriginalposition { get; set; }
        public string barcodestring { get; set; }
        /// <summary>
        /// Flag-like values such as visibility and bold are strings rather than bools, so any text
        /// or null is accepted.
        /// </summary>
        public string barcharvisible { get; set; }
        public string DataCharView { get; set; }
        public string DataCharAlign { get; set; }
        public string fontbold { get; set; }
        public string textalign { get; set; }
        public string LabelAlign { get; set; }

    }
}
