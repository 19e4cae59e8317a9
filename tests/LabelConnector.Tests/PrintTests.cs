using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static LabelConnector.Tests.AppData;

namespace LabelConnector.Tests
{
    /// <summary>
    /// The printer stand-in's output: the PDFs (one a job, a page a copy) that reach the Out folder of
    /// cups-pdf after this was made.
    /// </summary>
    public class PrinterOut
    {
        public const string Queue = "LabelPrinter";
        private readonly string folder = File.ReadLines("/etc/cups/cups-pdf.conf").First(l => l.StartsWith("Out ")).Substring(4).Trim();
        private readonly HashSet<string> before;

        public PrinterOut() { before = new HashSet<string>(Directory.GetFiles(folder)); }

        /// <summary>Waits for the queue to empty, then gives the page count of each new job in order.</summary>
        public int[] Jobs()
        {
            for (int i = 0; i < 150 && Run("lpstat", "-o") != ""; i++) System.Threading.Thread.Sleep(200);
            System.Threading.Thread.Sleep(300);
            return Directory.GetFiles(folder).Where(f => !before.Contains(f)).OrderBy(File.GetLastWriteTimeUtc)
                .Select(f => int.Parse(Run("pdfinfo", "\"" + f + "\"").Split('\n').First(l => l.StartsWith("Pages:")).Substring(6).Trim())).ToArray();
        }

        private static string Run(string tool, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(tool, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output.Trim();
            }
        }

        /// <summary>A label image as the print files write it.</summary>
        public static void Tiff(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var image = new Bitmap(400, 200))
            {
                using (Graphics graphics = Graphics.FromImage(image)) graphics.FillRectangle(Brushes.Black, 10, 10, 100, 50);
                image.Save(path, ImageFormat.Tiff);
            }
        }
    }

    public class PrintTests
    {
        private readonly clsTemplateLabelXmlwork work = new clsTemplateLabelXmlwork();

        [Fact]
        public void PrintMultipleInvoices_PrintsEveryTiffOfTheFolder_ThenRemovesIt()
        {
            using (var data = new AppData())
            {
                string folder = Path.Combine(data.Data, "Invoices");
                PrinterOut.Tiff(Path.Combine(folder, "1001.Tiff"));
                PrinterOut.Tiff(Path.Combine(folder, "1002.tiff"));
                var printer = new PrinterOut();
                work.PrintMultipleInvoices(folder, 0, 0, PrinterOut.Queue, 3);
                Assert.Equal(new[] { 3, 3 }, printer.Jobs());
                Assert.False(Directory.Exists(folder));

                PrinterOut.Tiff(Path.Combine(folder, "1003.tiff"));
                work.PrintMultipleInvoices(folder, 2, 0, PrinterOut.Queue, 3);
                Assert.Equal(new[] { 3, 3, 1 }, printer.Jobs());
            }
        }

        [Fact]
        public void PrintMultipleInvoices_EmptyFolder_PrintsNothing_AndRemovesIt()
        {
            using (var data = new AppData())
            {
                string folder = Directory.CreateDirectory(Path.Combine(data.Data, "Invoices")).FullName;
                var printer = new PrinterOut();
                work.PrintMultipleInvoices(folder, 0, 0, PrinterOut.Queue, 3);
                Assert.Empty(printer.Jobs());
                Assert.False(Directory.Exists(folder));
            }
        }

        [Fact]
        public void UnknownPrinter_PrintsNothing_AndHasNoModel()
        {
            using (var data = new AppData())
            {
                string tiff = Path.Combine(data.Data, "Label.Tiff");
                PrinterOut.Tiff(tiff);
                var printer = new PrinterOut();
                work.PrintDateRangeUDFLabel(tiff, 2, "NoSuchPrinter");
                work.PrintDateRangeUDFLabel(tiff, 2, PrinterOut.Queue);
                Assert.Equal(new[] { 2 }, printer.Jobs());
                Assert.Equal("", work.GetPrinterModel("NoSuchPrinter"));
                Assert.Contains("CUPS-PDF", work.GetPrinterModel(PrinterOut.Queue));
            }
        }

        [Fact]
        public void UsageRecord_RefusedByTheLicenceService_IsSwallowed()
        {
            Call(work, "PrintUpdateforCustomers", 2, "Box", PrinterOut.Queue, "400 x 200", work.GetPrinterModel(PrinterOut.Queue));
        }

        [Fact]
        public void TestPrint_PrintsTheTemplateOnTheChosenPrinter_AndWarnsOnce()
        {
            using (var data = new AppData())
            {
                int warnings = 0;
                var answer = new Timer { Interval = 50 };
                answer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.AcceptButton != null).ToList())
                    {
                        warnings += form is frmTestPrintCustomMsgBox ? 1 : 0;
                        ((Button)form.AcceptButton).PerformClick();
                    }
                };
                var doc = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(384, 192));
                iTextSharp.text.pdf.PdfWriter.GetInstance(doc, new FileStream(Path.Combine(data.Data, "ZPLFormat", "Box.pdf"), FileMode.Create));
                doc.Open();
                doc.Add(new iTextSharp.text.Paragraph("Box 1001"));
                doc.Close();
                var printer = new PrinterOut();
                answer.Start();
                work.CreateTestTemplate("Box", "4", "2");
                work.CreateTestTemplate("Box", "4", "2");
                answer.Stop();
                Assert.Equal(new[] { 1, 1 }, printer.Jobs());
                Assert.Equal(1, warnings);
                Assert.Equal(PrinterOut.Queue, new QBConfiguration().GetLabelConfigSettings("TestPrinter"));
                Assert.Equal("1", new QBConfiguration().GetLabelConfigSettings("TestPrintText"));
            }
        }
    }
}
