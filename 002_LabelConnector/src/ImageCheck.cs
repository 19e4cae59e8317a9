/*
 * Declares a data-only class for image fields whose properties are all public, settable strings.
 * Beyond LineCheck's members, it adds aspect ratio, data source and three image-mode values, none
 * of them checked or converted.
 */
using System.Drawing.Printing;
using System.Windows.Forms;

namespace LabelConnector
{
    public class ImageCheck
    {

        public string Id { get; set; }
        public string fieldtype { get; set; }
        public string fieldname { get; set; }
        public string imgpath { get; set; }
        public string resizeimgpath { get; set; }
        public string aspectratio { get; set; }
        public string orientation { get; set; }
        public string imgwidth { get; set; }
        public string imgheight { get; set; }
        public string xposition { get; set; }

        public string yposition { get; set; }
        public string xoriginalposition { get; set; }
        public string yoriginalposition { get; set; }
        public string imagestring { get; set; }
        public string datasource { get; set; }
        public string datasourcetext { get; set; }
        /// <summary>
        /// These three image-mode strings are independent, and nothing here makes them exclusive or
        /// requires any one to be set.
        /// </summary>
        public string UseFixedImage { get; set; }
        public string UseVariableImage { get; set; }
        public string UseDynamicImage { get; set; }

    }
}
