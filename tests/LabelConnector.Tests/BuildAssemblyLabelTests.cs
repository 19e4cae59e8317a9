using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ALLALIO;
using Xunit;

namespace LabelConnector.Tests
{
    /// <summary>
    /// Build-assembly labels and the design preview: a template stored as the program stores
    /// it, rows read through the qbXML stand-in from its sample company file, and the PDF and TIFF looked at.
    /// </summary>
    public class BuildAssemblyLabelTests : IDisposable
    {
        private readonly string before = Environment.GetEnvironmentVariable("QB_COMPANY_FILE");
        private readonly AppData data = new AppData();
        private readonly clsTemplateLabelXmlwork work = new clsTemplateLabelXmlwork();

        public BuildAssemblyLabelTests()
        {
            Environment.SetEnvironmentVariable("QB_COMPANY_FILE", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/QBXMLRP2/company.xml")));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("QB_COMPANY_FILE", before);
            data.Dispose();
        }

        /// <summary>A 4 by 3 inch label of every kind of field, name and barcodes read from the row property named.</summary>
        private static List<clsTemplateLabelXmlwork> Label(string template, string name)
        {
            var matrix = LabelPdf.Barcode("Matrix", "datamatrix", "Memo", "D", "3.2", "0.1", "60", "0.6");
            matrix.imgnewwidth = "0.6"; // the preview's square side in inches; the labels take imgwidth as pixels
            return LabelPdf.Template(template, "build assembly", "4", "3",
                LabelPdf.Text("Name", name, "Widget", "0.2", "2.7"),
                LabelPdf.Text("Fixed", "static", "Fixed text", "0.2", "2.5"),
                LabelPdf.Text("Color", "Color", "Red", "2.5", "2.7"),
                LabelPdf.Text("Description", "AssemblyDesc", "Long text here", "2.0", "2.0", "10", "0", "6"),
                LabelPdf.Barcode("Code", "code128", name, "W-1", "0.2", "1.6"),
                LabelPdf.Barcode("Serial", "code39", "SerialNumber", "W1", "0.2", "0.9"),
                LabelPdf.Barcode("UPC", "upc-a", "static", "03600029145", "0.2", "0.2"),
                LabelPdf.Barcode("QR", "qrcode", "SerialNumber", "Q", "2.2", "0.1", "0.6", "0.6"),
                matrix,
                LabelPdf.Image("Logo", "3.3", "1.5", "80", "80"),
                LabelPdf.Line("0", "2.4", "300"));
        }

        private string Output(string folder, string name) => Path.Combine(data.Data, folder, name);

        /// <summary>
        /// The barcodes decode to their texts (the Data Matrix in its corner), the line (y 2.4 in, 150 points
        /// long) and the logo's frame (x 3.3 in) are black where the template puts them, and the TIFF has the size.
        /// </summary>
        private void AssertLabel(string pdf, string[] barcodes, string matrix, string tiff, int width, int height)
        {
            Assert.Equal(barcodes, LabelPdf.Barcodes(pdf));
            Assert.Equal(new[] { matrix }, LabelPdf.Barcodes(pdf, new RectangleF(290, 0, 94, 90)));
            using (Bitmap page = LabelPdf.Png(pdf, 72))
            {
                Func<int, int, bool> black = (x, y) => page.GetPixel(x, 288 - y).R < 100;
                Assert.True(black(5, 231) && black(145, 231) && !black(155, 231) && !black(5, 235));
                Assert.True(black(318, 164) && !black(336, 164));
            }
            using (var image = new Bitmap(tiff))
                Assert.Equal(new Size(width, height), image.Size);
        }

        [Fact]
        public void BuildAssemblyLineLabel_HoldsTheLineValuesAndBarcodes()
        {
            ArrayList rows = new clsBuildAssemblyLine().GetBALineItem("1", "BA-100", "80000001-1", "", out var custom);
            work.PrintTemplateForBALineItems("Bolt", "4", "3", "build assembly", 3, Label("Bolt", "LineItemName"), rows, custom, "");

            string pdf = Output("ZPLPrint", "Bolt.pdf");
            string[] lines = LabelPdf.Text(pdf).Split('\n').Select(l => l.Trim()).ToArray();
            Assert.Contains(lines, l => l.StartsWith("Parts:Bolt") && l.EndsWith("Silver"));
            Assert.Contains("Fixed text", lines);
            Assert.Contains(lines, l => l.EndsWith("Mounti"));
            Assert.Contains("ng kit", lines);
            // the TIFF: a 384 by 288 point page at the renderer's 150 dpi when no printer is named
            AssertLabel(pdf, new[] { "036000291452", "KIT-001", "KIT-001", "Parts:Bolt" }, "First run", Output("PdfPrintImagesList", "Bolt/Bolt.Tiff"), 800, 600);
        }

        [Fact]
        public void BuildAssemblyLabel_HoldsTheBuildValuesAndBarcodes()
        {
            ArrayList rows = new clsBuildAssembly().GetbaLine("BA-100", out var custom);
            work.PrintTemplateForBAMultiple("Kit", "4", "3", "build assembly", 1, Label("Kit", "FullName"), rows, custom, "");

            string pdf = Output("ZPLPrint", "Kit.pdf");
            string[] lines = LabelPdf.Text(pdf).Split('\n').Select(l => l.Trim()).ToArray();
            Assert.Equal("Kit", lines[0]);
            Assert.Contains("Fixed text", lines);
            Assert.Contains(lines, l => l.EndsWith("Mounti"));
            AssertLabel(pdf, new[] { "036000291452", "Kit", "KIT-001", "KIT-001" }, "First run", Output("PdfPrintImagesList", "Kit/Kit.Tiff"), 800, 600);
        }

        [Fact]
        public void DesignPreview_DrawsEachFieldsTestData()
        {
            var fields = Label("Design", "FullName");
            var source = fields.Select(f => new QuickBooksField("1", f.datasourcetext ?? "")).ToList();
            work.InsertImageToPDF("Design", "4", "3", "build assembly", "", 0, 0, 0, 0, fields, source);

            string pdf = Output("ZPLFormat", "Design.pdf");
            string[] lines = LabelPdf.Text(pdf).Split('\n').Select(l => l.Trim()).ToArray();
            Assert.Contains(lines, l => l.StartsWith("Widget") && l.EndsWith("Red"));
            Assert.Equal(new[] { "Long", "text", "here" }, lines.SkipWhile(l => l != "Long").Take(3));
            // the TIFF: twice 96 pixels an inch
            AssertLabel(pdf, new[] { "036000291452", "Q", "W1", "W-1" }, "D", Output("PdfImagesList", "Design/Design.Tiff"), 768, 576);
        }

        /// <summary>
        /// A build-assembly line label whose text fields read: fullname, qtyonlabel, the date with its shift,
        /// a custom field found by datasource when datasourcetext names nothing, a description trimmed after
        /// a separator, and nothing at all; and a UPC-A code with a wrong check digit, which isn't drawn.
        /// Two of the texts have a blank LabelAlign, one drawn on one line and one wrapped.
        /// </summary>
        [Fact]
        public void BuildAssemblyLineLabel_ReadsReservedNamesCustomFieldsAndTrims()
        {
            var tint = LabelPdf.Text("Tint", "Tint", "", "0.2", "2.0");
            tint.datasource = "Color";
            tint.LabelAlign = "";
            var kind = LabelPdf.Text("Kind", "AssemblyDesc", "", "0.2", "1.5");
            kind.trimTextValue = "ing ";
            kind.trimSelection = "trimafter";
            kind.LabelAlign = " ";
            kind.wordwrap = "20";
            var fields = LabelPdf.Template("Rules", "build assembly", "4", "3",
                LabelPdf.Text("Assembly", "fullname", "", "0.2", "2.7"),
                LabelPdf.Text("Quantity", "qtyonlabel", "", "2.5", "2.7"),
                LabelPdf.Text("Date", "CurrentDate", "", "0.2", "2.5"),
                tint, kind,
                LabelPdf.Text("Missing", "Nothing", "", "0.2", "1.0"),
                LabelPdf.Barcode("UPC", "upc-a", "static", "036000291453", "0.2", "0.2"));
            string stamp = ModGlobal.DataStamp;
            ModGlobal.DataStamp = "yyyy-MM-dd";
            ModGlobal.DateShift = 2;
            ArrayList rows = new clsBuildAssemblyLine().GetBALineItem("1", "BA-100", "80000001-1", "", out var custom);
            work.PrintTemplateForBALineItems("Rules", "4", "3", "build assembly", 7, fields, rows, custom, "");
            ModGlobal.DataStamp = stamp;
            ModGlobal.DateShift = 0;

            string pdf = Output("ZPLPrint", "Rules.pdf");
            string[] lines = LabelPdf.Text(pdf).Split('\n').Select(l => l.Trim()).Where(l => l != "").ToArray();
            Assert.Equal(new[] { "Kit 7", DateTime.Now.AddDays(2).ToString("yyyy-MM-dd"), "Silver", "kit" },
                lines.Select(l => System.Text.RegularExpressions.Regex.Replace(l, " +", " ")));
            Assert.Empty(LabelPdf.Barcodes(pdf));
        }
    }
}
