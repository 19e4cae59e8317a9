/*
 * PrinterOut records the files already in the CUPS-PDF Out folder when it is constructed. After a
 * print call it waits for the lpstat queue to drain and returns the new PDFs in write order, so a
 * test must create it before the call it measures. PrintTests sends labels, TIFF folders and test
 * prints to the LabelPrinter queue through clsTemplateLabelXmlwork. It checks the job and page
 * counts, the folders deleted afterwards, the exceptions for an unknown printer and the
 * configuration values saved. Row filters are checked for invoices and sales receipts under each
 * print mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LabelConnector.Tests
{
    /// <summary>
    /// The printer stand-in's output: the PDFs (one a job, a page a copy) that reach the Out folder of
    /// cups-pdf after this was made.
    /// </summary>
    public class PrinterOut
    {
        /// <summary>
        /// Every print call in these tests targets this queue; the unknown-printer test passes
        /// another name.
        /// </summary>
        public const string Queue = "LabelPrinter";
        /// <summary>
        /// The folder comes from the "Out " line of the config file: Substring(4) drops the key and
        /// Trim removes surrounding spaces, so "Out /tmp/labels" gives "/tmp/labels". First throws
        /// if no such line exists.
        /// </summary>
        private readonly string folder = File.ReadLines("/etc/cups/cups-pdf.conf").First(l => l.StartsWith("Out ")).Substring(4).Trim();
        private readonly HashSet<string> before;

        /// <summary>
        /// The snapshot is taken at construction; only files that appear later count as jobs.
        /// </summary>
        public PrinterOut() { before = new HashSet<string>(Directory.GetFiles(folder)); }

        /// <summary>Waits for the queue to empty, then gives the PDF of each new job in order.</summary>
        public string[] Files()
        {
            // Polls `lpstat -o` up to 150 times at 200 ms, about 30 seconds, and stops as soon as
            // its output is empty. After the limit it carries on even if jobs remain.
            for (int i = 0; i < 150 && LabelPdf.Run("lpstat", "-o").Trim() != ""; i++) System.Threading.Thread.Sleep(200);
            // A further 300 ms pause follows even when the queue was already empty.
            System.Threading.Thread.Sleep(300);
            // New files are sorted by last write time, giving job order. Repeated calls return
            // every job since construction, not only the newest, so counts accumulate.
            return Directory.GetFiles(folder).Where(f => !before.Contains(f)).OrderBy(File.GetLastWriteTimeUtc).ToArray();
        }

        /// <summary>The page count of each new job in order.</summary>
        public int[] Jobs() => Files().Select(LabelPdf.Pages).ToArray();


        /// <summary>A label image as the print files write it.</summary>
        public static void Tiff(string path)
        {
            // The folder is created first, so a test can write into a folder that was deleted or
            // never made.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // A 400 by 200 bitmap with one filled black rectangle, giving the print methods a real
            // image to send.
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
                // One file ends in ".Tiff" and the other in ".tiff"; both must be printed.
                PrinterOut.Tiff(Path.Combine(folder, "1001.Tiff"));
                PrinterOut.Tiff(Path.Combine(folder, "1002.tiff"));
                var printer = new PrinterOut();
                // With 3 as the last argument, each TIFF becomes one job of three pages.
                work.PrintMultipleInvoices(folder, 0, 0, PrinterOut.Queue, 3);
                Assert.Equal(new[] { 3, 3 }, printer.Jobs());
                // The folder is deleted once its files are printed.
                Assert.False(Directory.Exists(folder));

                // Tiff recreates the deleted folder for the second run.
                PrinterOut.Tiff(Path.Combine(folder, "1003.tiff"));
                work.PrintMultipleInvoices(folder, 2, 0, PrinterOut.Queue, 3);
                // Jobs still lists the first two jobs, since it counts from the PrinterOut's
                // creation. With 2 as the second argument, the new job has one page instead of
                // three.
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
                // The folder is deleted even when there is nothing to print.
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
                // Printing to an unknown printer throws; any exception type is accepted.
                Assert.ThrowsAny<Exception>(() => work.PrintDateRangeUDFLabel(tiff, 2, "NoSuchPrinter"));
                string folder = Path.Combine(data.Data, "Invoices");
                PrinterOut.Tiff(Path.Combine(folder, "1001.Tiff"));
                Assert.ThrowsAny<Exception>(() => work.PrintMultipleInvoices(folder, 0, 0, "NoSuchPrinter", 1));
                // After the failure the TIFF and its folder stay in place.
                Assert.True(File.Exists(Path.Combine(folder, "1001.Tiff")));
                Assert.Empty(printer.Jobs());
                // An unknown printer yields an empty model string rather than an exception.
                Assert.Equal("", work.GetPrinterModel("NoSuchPrinter"));
                Assert.Contains("CUPS-PDF", work.GetPrinterModel(PrinterOut.Queue));
            }
        }

        [Fact]
        public void TestPrint_PrintsTheTemplateOnTheChosenPrinter_AndWarnsOnce()
        {
            using (var data = new AppData())
            {
                int warnings = 0;
                // A Windows Forms timer ticks on the UI thread. The modal dialogs pump messages,
                // so it fires while CreateTestTemplate waits on them.
                var answer = new Timer { Interval = 50 };
                answer.Tick += (s, e) =>
                {
                    // Every open form with an accept button is answered by clicking it. ToList
                    // copies the list first, so forms closing during the clicks do not change what
                    // is being walked.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.AcceptButton != null).ToList())
                    {
                        warnings += form is frmTestPrintCustomMsgBox ? 1 : 0;
                        ((Button)form.AcceptButton).PerformClick();
                    }
                };
                // The template PDF in ZPLFormat is 384 by 192 points, the same 2:1 shape as the 4
                // by 2 label.
                var doc = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(384, 192));
                iTextSharp.text.pdf.PdfWriter.GetInstance(doc, new FileStream(Path.Combine(data.Data, "ZPLFormat", "Box.pdf"), FileMode.Create));
                doc.Open();
                doc.Add(new iTextSharp.text.Paragraph("Box 1001"));
                doc.Close();
                var printer = new PrinterOut();
                answer.Start();
                work.CreateTestTemplate("Box", "4", "2");
                // The second call must print again but not warn again.
                work.CreateTestTemplate("Box", "4", "2");
                answer.Stop();
                Assert.Equal(new[] { 1, 1 }, printer.Jobs());
                // The last job's PDF is rendered to a bitmap for the pixel check.
                using (Bitmap page = LabelPdf.Png(printer.Files().Last(), 50))
                {
                    // The 2:1 label fills the page's width from the top, so its text is dark pixels above half that width.
                    var dark = Enumerable.Range(0, page.Width * page.Height).Where(i => page.GetPixel(i % page.Width, i / page.Width).GetBrightness() < 0.5f).ToList();
                    Assert.NotEmpty(dark);
                    // i / page.Width is the pixel row, so the lowest dark row may not pass half
                    // the page's width.
                    Assert.InRange(dark.Max(i => i / page.Width), 0, page.Width / 2);
                }
                int dpi = new System.Drawing.Printing.PrinterSettings { PrinterName = PrinterOut.Queue }.DefaultPageSettings.PrinterResolution.X;
                // Worked case: at 300 dpi, Math.Ceiling(384 / 72.0 * 300) = 1600 pixels wide.
                using (var tiff = new Bitmap(Path.Combine(data.Data, "TestPrint", "Box.Tiff")))
                    Assert.Equal(Math.Ceiling(384 / 72.0 * dpi), tiff.Width); // the 384-point page at the printer's resolution
                // Two calls, one warning.
                Assert.Equal(1, warnings);
                Assert.Equal(PrinterOut.Queue, new QBConfiguration().GetLabelConfigSettings("TestPrinter"));
                Assert.Equal("1", new QBConfiguration().GetLabelConfigSettings("TestPrintText"));
            }
        }

        /// <summary>
        /// One text field reading the given source column, on a 4 by 2 "Box" template of type
        /// "invoice".
        /// </summary>
        private static List<clsTemplateLabelXmlwork> Label(string source) =>
            LabelPdf.Template("Box", "invoice", "4", "2", LabelPdf.Text("Item", source, "Widget", "0.5", "1", "14"));

        private static string Printed(AppData data) => LabelPdf.Text(Path.Combine(data.Data, "ZPLPrint", "Box.pdf"));

        /// <summary>
        /// The line ID is set to the item name, so each line has its own ID.
        /// </summary>
        private static ALLALIO.clsInvoiceLine InvoiceLine(string invoice, string item, string quantity) =>
            new ALLALIO.clsInvoiceLine { RefNumber = invoice, InvoiceLineTxnLineID = item, InvoiceLineItemRefFullName = item, InvoiceLineQuantity = quantity };

        [Theory]
        [InlineData("M", new[] { 2, 3 })]
        [InlineData("", new[] { 1, 1 })]
        public void InvoiceOrderFilter_PrintsEachMatchingLine_OnceOrItsQuantity(string mode, int[] jobs)
        {
            using (var data = new AppData())
            {
                // The mode is saved before the print call reads it.
                new QBConfiguration().SaveLabelFilePathSettings(mode, "MultiInvoiceMode");
                // Invoice 1001 has Bolt (2) and Washer (3); Nut belongs to 1002 and is not chosen.
                var rows = new System.Collections.ArrayList { InvoiceLine("1001", "Bolt", "2"), InvoiceLine("1002", "Nut", "4"), InvoiceLine("1001", "Washer", "3") };
                var printer = new PrinterOut();
                // The chosen number "1001 " carries a trailing space and still matches 1001.
                work.GetInvUDFFilterOrdersDefault("", new System.Collections.ArrayList { "1001 " }, new System.Collections.ArrayList(), "Box", "4", "2", "invoice",
                    Label("InvoiceLineItemRefFullName"), rows, PrinterOut.Queue, new List<Dictionary<string, string>>(), PrinterOut.Queue);
                // Worked case: in mode "M" each line prints its quantity, so the jobs have 2 and 3
                // pages. With "" each line prints once, giving 1 and 1. Nut's 4 never appears.
                Assert.Equal(jobs, printer.Jobs());
                // The ZPLPrint PDF left afterwards holds the last line printed, Washer.
                Assert.Contains("Washer", Printed(data));
            }
        }

        private static clsSalesReceiptLineItems ReceiptLine(string receipt, string item, string quantity) =>
            new clsSalesReceiptLineItems { RefNumber = receipt, SalesReceiptLineTxnLineID = item, SalesReceiptLineItemRefFullName = item, SalesReceiptQty = quantity };

        [Theory]
        [InlineData("S", new[] { 1, 1 })]
        [InlineData("M", new[] { 2, 3 })]
        public void SalesReceiptOrderFilter_PrintsEachMatchingLine_OnceOrItsQuantity(string mode, int[] jobs)
        {
            using (var data = new AppData())
            {
                new QBConfiguration().SaveLabelFilePathSettings(mode, "MultiSRMode");
                var rows = new System.Collections.ArrayList { ReceiptLine("R1", "Bolt", "2"), ReceiptLine("R2", "Nut", "4"), ReceiptLine("R1", "Washer", "3") };
                var printer = new PrinterOut();
                // " R1" has a leading space and still selects R1's two lines.
                work.GetSalesReceiptUDFFilterOrders(" R1", "Box", "4", "2", "sales receipt", Label("SalesReceiptLineItemRefFullName"), rows,
                    PrinterOut.Queue, new List<Dictionary<string, string>>(), PrinterOut.Queue);
                // Mode "S" prints each line once; mode "M" prints each line's quantity.
                Assert.Equal(jobs, printer.Jobs());
                Assert.Contains("Washer", Printed(data));
            }
        }

        [Fact]
        public void SalesReceiptOrderFilter_DrawingError_ReachesTheCaller_AndPrintsNothing()
        {
            using (new AppData())
            {
                // "sideways" as a further text argument makes drawing the label throw a
                // FormatException.
                var fields = LabelPdf.Template("Box", "invoice", "4", "2", LabelPdf.Text("Item", "SalesReceiptLineItemRefFullName", "Widget", "0.5", "1", "14", "sideways"));
                var printer = new PrinterOut();
                Assert.Throws<FormatException>(() => work.GetSalesReceiptUDFFilterOrders("R1", "Box", "4", "2", "sales receipt", fields,
                    new System.Collections.ArrayList { ReceiptLine("R1", "Bolt", "2") }, PrinterOut.Queue, new List<Dictionary<string, string>>(), PrinterOut.Queue));
                // The exception stops the print before any job reaches the queue.
                Assert.Empty(printer.Jobs());
            }
        }

        [Fact]
        public void SalesReceiptEndOfJob_PrintsOneLabelPerMatchingReceipt()
        {
            using (var data = new AppData())
            {
                var rows = new System.Collections.ArrayList { new clsSalesReceipt { RefNumber = "R1" }, new clsSalesReceipt { RefNumber = "R2" } };
                var printer = new PrinterOut();
                // Only the R1 receipt matches the filter, so exactly one label is printed.
                work.EndOfJobSalesReceiptOrdersPrint("R1", "Box", "4", "2", "sales receipt", Label("RefNumber"), rows, PrinterOut.Queue, new List<Dictionary<string, string>>(), PrinterOut.Queue);
                Assert.Equal(new[] { 1 }, printer.Jobs());
                Assert.Contains("R1", Printed(data));
            }
        }
    }
}
