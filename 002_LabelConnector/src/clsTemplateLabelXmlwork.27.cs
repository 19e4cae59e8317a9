using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Management;
using System.Drawing.Printing;
using System.Drawing.Imaging;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// Writes each character outside x20 to x7E as its decimal code, padded to at least two
        /// digits. Tab (9) gives "09" and char 200 gives "200". No separator is placed between
        /// codes. Empty input gives an empty string.
        /// </summary>
        private static string EncodeCode128(string input)
        {
            // Characters outside printable ASCII (x20 to x7E) are written as their decimal code
            string encodedCode128 = "";
            // Iterates UTF-16 code units, so a character outside the basic plane yields two codes,
            // one for each surrogate.
            foreach (char c in input)
            {
                int ascii = (int)c;
                if (ascii < 32 || ascii > 126)
                {
                    encodedCode128 += ascii.ToString("D2"); // Append the character code
                }
                else
                {
                    encodedCode128 += c.ToString();
                }
            }

            return encodedCode128;
        }


        /// <summary>
        /// Writes characters outside printable ASCII as their decimal code in braces, with no
        /// padding. Tab (9) gives "{9}" and char 200 gives "{200}". The doubled braces in the
        /// format string produce literal braces. A brace already in the input passes through
        /// unchanged.
        /// </summary>
        private static String EscapeSymbols(String input)
        {
            StringBuilder escapedInput = new StringBuilder();

            foreach (char c in input)
            {
                int ascii = (int)c;
                if (ascii < 32 || ascii > 126)
                {
                    // Escape symbols outside printable ASCII
                    escapedInput.AppendFormat("{{{0}}}", ascii);
                }
                else
                {
                    escapedInput.Append(c);
                }
            }

            return escapedInput.ToString();
        }



        /// <summary>
        /// Every value, including sizes, positions and the Use flags, is held as text.
        /// </summary>
        public class ImageCheck
        {
            public String Id { get; set; }
            public String fieldtype { get; set; }
            public String fieldname { get; set; }
            public String imgpath { get; set; }
            public String resizeimgpath { get; set; }
            public String aspectratio { get; set; }
            public String orientation { get; set; }
            public String imgwidth { get; set; }
            public String imgheight { get; set; }
            public String xposition { get; set; }
            public String yposition { get; set; }
            public String xoriginalposition { get; set; }
            public String yoriginalposition { get; set; }
            public String imagestring { get; set; }
            public String datasource { get; set; }
            public String datasourcetext { get; set; }
            public String UseFixedImage { get; set; }
            public String UseVariableImage { get; set; }
            public String UseDynamicImage { get; set; }
        }


        /// <summary>
        /// Same text-only layout as ImageCheck, but without data source, aspect ratio or Use flags.
        /// </summary>
        public class LineCheck
        {
            public String Id { get; set; }
            public String fieldtype { get; set; }
            public String fieldname { get; set; }
            public String imgpath { get; set; }
            public String resizeimgpath { get; set; }
            public String orientation { get; set; }
            public String imgwidth { get; set; }
            public String imgheight { get; set; }
            public String xposition { get; set; }
            public String yposition { get; set; }
            public String xoriginalposition { get; set; }
            public String yoriginalposition { get; set; }
            public String imagestring { get; set; }
        }

        /// <summary>
        /// All values, including font size, bold, alignment and visibility flags, are held as text.
        /// </summary>
        public class TextandBarcodeCheck
        {
            public String Id { get; set; }
            public String fieldtype { get; set; }
            public String fieldname { get; set; }
            public String datasource { get; set; }
            public String datasourcetext { get; set; }
            public String testdata { get; set; }
            public String barcodetype { get; set; }
            public String wordwrap { get; set; }
            public String linebreak { get; set; }
            public String orientation { get; set; }
            public String imgwidth { get; set; }
            public String imgheight { get; set; }
            public String imgnewwidth { get; set; }
            public String xposition { get; set; }
            public String yposition { get; set; }
            public String fontsize { get; set; }
            public String delimiter { get; set; }
            public String xoriginalposition { get; set; }
            public String yoriginalposition { get; set; }
            public String barcodestring { get; set; }
            public String barcharvisible { get; set; }
            public String DataCharView { get; set; }
            public String DataCharAlign { get; set; }
            public String fontbold { get; set; }
            public String textalign { get; set; }
            public String LabelAlign { get; set; }//Left,Center,right
        }
    }
}
