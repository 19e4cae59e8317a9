using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using ZXing;

namespace LabelConnector.Tests
{
    /// <summary>
    /// Label templates stored through the program's own add methods (positions and barcode sizes in
    /// inches, image sizes in points, as the designer stores them), and what a label PDF holds, read with poppler.
    /// </summary>
    public static class LabelPdf
    {
        /// <summary>
        /// Writes template name (width and height in inches) with the fields under %appdata%, and
        /// returns its fields as GetFieldPropertiesList reads them.
        /// </summary>
        public static List<clsTemplateLabelXmlwork> Template(string name, string transtype, string width, string height, params clsTemplateLabelXmlwork[] fields)
        {
            var work = new clsTemplateLabelXmlwork();
            work.AddUpdateTemplateHeader(new clsTemplateLabelXmlwork(name, name, transtype, width, height));
            foreach (var field in fields)
            {
                field.TemplateName = name;
                if (field.fieldtype == "image") work.AddTemplateImageDetails(field);
                else if (field.fieldtype == "line") work.AddTemplateLineDetails(field);
                else work.AddTemplateDetails(field, "", transtype);
            }
            return work.GetFieldPropertiesList(name, "");
        }

        /// <summary>A text field: source is the row's property name (or a reserved token), at x, y inches.</summary>
        public static clsTemplateLabelXmlwork Text(string name, string source, string testdata, string x, string y, string fontsize = "10", string orientation = "0", string wordwrap = "0")
        {
            return new clsTemplateLabelXmlwork("", "", "text", name, source, source, testdata, "", wordwrap, "", orientation, "", "", "",
                x, y, fontsize, "", x, y, "", "", "", "", "false", "0", "0", "0", "1", "", "", "", "0");
        }

        /// <summary>A text field joining its sources with "|".</summary>
        public static clsTemplateLabelXmlwork Joined(string name, string sources, string x, string y, string wordwrap = "0")
        {
            var field = Text(name, sources, "Sample", x, y, wordwrap: wordwrap);
            field.delimiter = "|";
            return field;
        }

        /// <summary>A barcode field of type code128, qrcode, datamatrix, upc-a or code39; width and height in inches.</summary>
        public static clsTemplateLabelXmlwork Barcode(string name, string type, string source, string testdata, string x, string y, string width = "1.5", string height = "0.5")
        {
            return new clsTemplateLabelXmlwork("", "", "barcode", name, source, source, testdata, type, "0", "", "0", width, height, width,
                x, y, "8", "", x, y, "", "true", "0", "1", "false", "0", "0");
        }

        /// <summary>A fixed image stored in the template (a black-framed square), width and height in points.</summary>
        public static clsTemplateLabelXmlwork Image(string name, string x, string y, string width, string height)
        {
            return new clsTemplateLabelXmlwork("", "", "image", name, "", "", "true", "0", width, height, x, y, x, y,
                Picture(40, 40, true), "", "", "true", "false", "false");
        }

        /// <summary>A line as the designer stores it: a black picture of width by height points.</summary>
        public static clsTemplateLabelXmlwork Line(string x, string y, string width, string height = "2")
        {
            return new clsTemplateLabelXmlwork("", "", "line", "", "", "", "0", width, height, x, y, x, y,
                Picture(Convert.ToInt32(width), Convert.ToInt32(height), false));
        }

        private static string Picture(int width, int height, bool framed)
        {
            using (var bitmap = new Bitmap(width, height))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(framed ? Color.White : Color.Black);
                if (framed) graphics.DrawRectangle(new Pen(Color.Black, 4), 2, 2, width - 4, height - 4);
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        /// <summary>The PDF's text in reading layout.</summary>
        public static string Text(string pdf) => Run("pdftotext", "-layout \"" + pdf + "\" -");

        public static int Pages(string pdf) => int.Parse(Info(pdf, "Pages"));

        /// <summary>The text of each page.</summary>
        public static string[] PageTexts(string pdf) => Text(pdf).Split('\f').Take(Pages(pdf)).ToArray();

        /// <summary>The first page's width and height in points.</summary>
        public static SizeF PageSize(string pdf)
        {
            string[] size = Info(pdf, "Page size").Split(' ');
            return new SizeF(float.Parse(size[0]), float.Parse(size[2]));
        }

        /// <summary>The first page drawn at the resolution, as a bitmap.</summary>
        public static Bitmap Png(string pdf, int dpi = 300)
        {
            string stem = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Run("pdftoppm", "-png -singlefile -r " + dpi + " \"" + pdf + "\" \"" + stem + "\"");
            using (var file = new Bitmap(stem + ".png"))
            {
                var copy = new Bitmap(file);
                File.Delete(stem + ".png");
                return copy;
            }
        }

        /// <summary>
        /// The texts of every barcode ZXing finds on the first page, or only in an area of it (in points from the
        /// lower-left corner, as the template places fields), drawn at 4 pixels a point, where a Data Matrix's
        /// modules come out whole (ZXing finds one only in an area around it).
        /// </summary>
        public static string[] Barcodes(string pdf, RectangleF area = default(RectangleF))
        {
            var formats = new[] { BarcodeFormat.CODE_128, BarcodeFormat.CODE_39, BarcodeFormat.UPC_A, BarcodeFormat.QR_CODE, BarcodeFormat.DATA_MATRIX };
            using (Bitmap page = Png(pdf, 288))
            using (Bitmap part = area.IsEmpty ? new Bitmap(page) : page.Clone(new Rectangle((int)(area.X * 4), page.Height - (int)(area.Bottom * 4), (int)(area.Width * 4), (int)(area.Height * 4)), page.PixelFormat))
                return formats.SelectMany(format => new BarcodeReader { AutoRotate = true, Options = { TryHarder = true, PossibleFormats = new[] { format } } }
                    .DecodeMultiple(part) ?? new Result[0]).Select(r => r.Text).OrderBy(t => t).ToArray();
        }

        private static string Info(string pdf, string key)
        {
            return Run("pdfinfo", "\"" + pdf + "\"").Split('\n').First(l => l.StartsWith(key + ":")).Substring(key.Length + 1).Trim();
        }

        public static string Run(string program, string arguments)
        {
            var start = new ProcessStartInfo(program, arguments) { RedirectStandardOutput = true, UseShellExecute = false };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
