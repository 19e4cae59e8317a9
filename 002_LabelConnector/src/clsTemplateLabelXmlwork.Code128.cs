/*
 * Two static helpers rewrite a string so that only printable ASCII (32 to 126) stays as it is.
 * Every other char becomes its decimal code. EncodeCode128 appends the bare code. EscapeSymbols
 * wraps the code in braces. Empty input returns an empty string.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// A null input throws when the foreach reads it.
        /// </summary>
        private static string EncodeCode128(string input)
        {
            // Characters outside printable ASCII (x20 to x7E) are written as their decimal code
            string encodedCode128 = "";
            foreach (char c in input)
            {
                int ascii = (int)c;
                if (ascii < 32 || ascii > 126)
                {
                    // D2 pads only to a minimum width: char 9 gives "09" and char 200 gives "200",
                    // so the codes vary in length.
                    encodedCode128 += ascii.ToString("D2"); // Append the character code
                }
                else
                {
                    encodedCode128 += c.ToString();
                }
            }

            return encodedCode128;
        }


        private static String EscapeSymbols(String input)
        {
            StringBuilder escapedInput = new StringBuilder();

            foreach (char c in input)
            {
                // A char is one UTF-16 unit, so a character beyond the Basic Multilingual Plane
                // yields two codes, one per surrogate.
                int ascii = (int)c;
                // Doubled braces in the format string are literal, so a tab becomes "{9}" and char
                // 233 becomes "{233}".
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
    }
}
