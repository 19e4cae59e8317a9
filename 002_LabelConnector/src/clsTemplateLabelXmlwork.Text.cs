using System;
using System.Collections.Generic;
using System.Linq;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// Breaks the text into lines of at most width characters, at spaces where it can and inside
        /// a word longer than a line; the text's own line breaks stay. Lines are joined by "\r\n",
        /// which the print code splits on. A width of 0 or less leaves each line whole.
        /// </summary>
        public string WordWrap(string text, int width, float fontSize)
        {
            List<string> lines = new List<string>();
            foreach (string paragraph in text.Replace("\r\n", "\n").Split('\n'))
            {
                string line = string.Empty;
                foreach (string word in paragraph.Split(' '))
                {
                    string rest = word;
                    if (line.Length > 0 && width > 0 && line.Length + 1 + rest.Length > width)
                    {
                        lines.Add(line);
                        line = string.Empty;
                    }
                    else if (line.Length > 0)
                        line += " ";
                    while (width > 0 && line.Length + rest.Length > width)
                    {
                        lines.Add(line + rest.Substring(0, width - line.Length));
                        rest = rest.Substring(width - line.Length);
                        line = string.Empty;
                    }
                    line += rest;
                }
                lines.Add(line);
            }
            return string.Join("\r\n", lines);
        }

        /// <summary>
        /// Starts a new line at each of the break characters, which are dropped; lines are joined by
        /// "\r\n" (a "\r" left before a "\n" break goes too).
        /// </summary>
        public string LineBreakByChar(string text, string breakChars, float fontSize)
        {
            return string.Join("\r\n", text.Split(breakChars.ToCharArray()).Select(line => line.TrimEnd('\r')));
        }

        /// <summary>
        /// The UPC-A check digit to append to an 11-digit code; flags["Digit"] tells whether one was
        /// made. Any other code gets no digit, and must carry a valid one of its own.
        /// </summary>
        public string GetUPCDigit(string code, Dictionary<string, bool> flags)
        {
            bool eleven = code != null && code.Length == 11 && code.All(c => c >= '0' && c <= '9');
            flags["Digit"] = eleven;
            return eleven ? UPCCheckDigit(code).ToString() : string.Empty;
        }

        /// <summary>True for 12 digits whose last is the UPC-A check digit of the first 11.</summary>
        public bool ValidateChecksumDigit(string code)
        {
            return code != null && code.Length == 12 && code.All(c => c >= '0' && c <= '9') && UPCCheckDigit(code.Substring(0, 11)) == code[11] - '0';
        }

        // Three times the digits in odd places plus those in even places, up to the next ten.
        private static int UPCCheckDigit(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
                sum += (digits[i] - '0') * (i % 2 == 0 ? 3 : 1);
            return (10 - sum % 10) % 10;
        }
    }
}
