/*
 * Tests drive clsTemplateLabelXmlwork's label print methods for purchase orders, sales orders,
 * sales receipts, invoices and build assemblies. Each test feeds in-memory row lists and templates
 * built with LabelPdf, then reads back the PDF written under ZPLPrint and, for some tests, the
 * TIFF images under PdfPrintImagesList. The Label helper gives a shared item, description and Code
 * 128 layout, which the per-copy tests extend with a counter or serial field. AssertOnePage and
 * AssertCopies hold the checks those tests share. Each test opens an AppData in a using block and
 * resolves every output path from its Data folder. The sub-item theory stores a configuration flag
 * before its print call, so that call runs with the setting already saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ALLALIO;
using Xunit;

namespace LabelConnector.Tests
{
    /// <summary>
    /// Label PDFs of purchase orders, sales orders and sales receipts: one page of all rows, and
    /// one page per copy.
    /// </summary>
    public class OrderLabelTests
    {
        /// <summary>
        /// xUnit builds a new instance of the test class for each test, so every test gets its own
        /// clsTemplateLabelXmlwork.
        /// </summary>
        private readonly clsTemplateLabelXmlwork work = new clsTemplateLabelXmlwork();
        /// <summary>
        /// One empty map is shared by the tests that take an extension dictionary, so no extension
        /// field supplies a value there.
        /// </summary>
        private static readonly Dictionary<string, string> NoExtension = new Dictionary<string, string>();

        /// <summary>The row's item name and description as text, the item name as Code 128, and extra fields.</summary>
        private static List<clsTemplateLabelXmlwork> Label(string name, string item, string desc, params clsTemplateLabelXmlwork[] more)
        {
            // Each field names a row property as its source (the second argument), so one layout
            // serves all three order kinds. The text fields sit at heights 1.6 and 1.3 and the
            // barcode at 0.3 on the 4 by 2 label.
            var fields = new List<clsTemplateLabelXmlwork> { LabelPdf.Text("Item", item, "Sample item", "0.2", "1.6"),
                LabelPdf.Text("Desc", desc, "Sample description", "0.2", "1.3"), LabelPdf.Barcode("Code", "code128", item, "Sample", "0.2", "0.3", "1", "0.4") };
            // The three shared fields come first, then any extras in the order given, such as the
            // copy counter or serial field of the per-copy tests.
            return LabelPdf.Template(name, "", "4", "2", fields.Concat(more).ToArray());
        }

        /// <summary>
        /// Every print call here writes its PDF to ZPLPrint under the data folder, named after the
        /// template, so a later call with the same template replaces it.
        /// </summary>
        private static string Pdf(AppData data, string template) => Path.Combine(data.Data, "ZPLPrint", template + ".pdf");

        private static void AssertOnePage(AppData data, string template)
        {
            string pdf = Pdf(data, template);
            // All rows share a single page rather than getting a page each.
            Assert.Equal(1, LabelPdf.Pages(pdf));
            string text = LabelPdf.Text(pdf);
            // Both rows' item names and descriptions must appear somewhere in the page text.
            Assert.Contains("Bolt-10", text);
            Assert.Contains("Steel bolt", text);
            Assert.Contains("Nut-20", text);
            Assert.Contains("Brass nut", text);
            // Only one barcode is decoded, the second row's Nut-20. The rows draw their barcodes
            // at the same spot, and the one drawn last is what reads back.
            Assert.Equal(new[] { "Nut-20" }, LabelPdf.Barcodes(pdf));
            // The one-page print also leaves a TIFF named after the template, with a ".Tiff"
            // extension, in a folder of the same name.
            Assert.True(File.Exists(Path.Combine(data.Data, "PdfPrintImagesList", template, template + ".Tiff")));
        }

        private static void AssertCopies(AppData data, string template, params string[] counters)
        {
            // One text string per page, in page order.
            string[] pages = LabelPdf.PageTexts(Pdf(data, template));
            // The page count must equal the number of counter values, one page per copy; for
            // example, three counters demand exactly three pages.
            Assert.Equal(counters.Length, pages.Length);
            for (int page = 0; page < pages.Length; page++)
            {
                Assert.Contains("Bolt-10", pages[page]);
                // Page n must contain counters[n], so "Sample|2" has to be on the second page, not
                // merely somewhere in the file.
                Assert.Contains(counters[page], pages[page]);
            }
            // Each page also has its own TIFF in the template's image folder, so the image count
            // must match the page count too.
            Assert.Equal(counters.Length, Directory.GetFiles(Path.Combine(data.Data, "PdfPrintImagesList", template), "*.tiff").Length);
        }

        [Fact]
        public void PurchaseOrder_OnePageOfAllRows()
        {
            using (var data = new AppData())
            {
                var rows = new ArrayList { new clsPurchaseOrderLine { PurchaseOrderLineItemRefFullName = "Bolt-10", PurchaseOrderLineDesc = "Steel bolt" },
                    new clsPurchaseOrderLine { PurchaseOrderLineItemRefFullName = "Nut-20", PurchaseOrderLineDesc = "Brass nut" } };
                // Two rows with a copy count of 1; the template name, the 4 by 2 size and the
                // fields travel alongside the row list.
                work.PrintTemplateForPOMultiple("PO", "4", "2", "PO", 1, Label("PO", "PurchaseOrderLineItemRefFullName", "PurchaseOrderLineDesc"), rows, NoExtension, null, "");
                AssertOnePage(data, "PO");
            }
        }

        [Fact]
        public void PurchaseOrder_BlankAlignmentAndEmptyQrValueStillDrawTheLabel()
        {
            using (var data = new AppData())
            {
                // The row fills SalesDesc but not PurchaseOrderLineDesc. The QR code's source is
                // left unset while the description field still has text to print.
                var rows = new ArrayList { new clsPurchaseOrderLine { PurchaseOrderLineItemRefFullName = "Bolt-10", SalesDesc = "Steel bolt" } };
                var centred = LabelPdf.Text("Item", "PurchaseOrderLineItemRefFullName", "Sample item", "0.2", "1.6");
                // A blank textAlign paired with a LabelAlign of "1" is one of the two alignment
                // cases under test.
                centred.textAlign = "";
                centred.LabelAlign = "1";
                var unaligned = LabelPdf.Text("Desc", "SalesDesc", "Sample desc", "0.2", "1.0");
                // A blank LabelAlign is the other case; neither may stop the text from being
                // drawn.
                unaligned.LabelAlign = "";
                // The QR code comes first in the field list, so its empty value must not keep the
                // text fields after it from being drawn.
                var fields = LabelPdf.Template("PO", "", "4", "2", LabelPdf.Barcode("Qr", "qrcode", "PurchaseOrderLineDesc", "Sample", "2.5", "0.2", "1", "1"), centred, unaligned);
                work.PrintTemplateForPOMultiple("PO", "4", "2", "PO", 1, fields, rows, NoExtension, null, "");
                string text = LabelPdf.Text(Pdf(data, "PO"));
                Assert.Contains("Bolt-10", text);
                // Only the text is checked; what the empty QR code draws is not asserted.
                Assert.Contains("Steel bolt", text);
            }
        }

        [Fact]
        public void PurchaseOrder_PagePerCopy_CountsTheCopies()
        {
            using (var data = new AppData())
            {
                var rows = new ArrayList { new clsPurchaseOrderLine { PurchaseOrderLineItemRefFullName = "Bolt-10", PurchaseOrderLineDesc = "Steel bolt" } };
                // The joined "static|itemincrement" field prints its static sample text and the
                // copy number, joined by "|".
                var fields = Label("PO", "PurchaseOrderLineItemRefFullName", "PurchaseOrderLineDesc", LabelPdf.Joined("Copy", "static|itemincrement", "2.2", "1.6"));
                // Three copies of the one row; both count arguments are 3.
                work.PrintTemplateForPOIncrementCounter("PO", "4", "2", "PO", 3, 3, fields, rows, NoExtension, null, "");
                // Worked case: copies 1, 2 and 3 print "Sample|1", "Sample|2" and "Sample|3", one
                // per page.
                AssertCopies(data, "PO", "Sample|1", "Sample|2", "Sample|3");
            }
        }

        [Fact]
        public void SalesOrder_OnePageOfAllRows()
        {
            using (var data = new AppData())
            {
                var rows = new ArrayList { new clsSalesOrderLine { SalesOrderLineItemRefFullName = "Bolt-10", SalesOrderLineDesc = "Steel bolt" },
                    new clsSalesOrderLine { SalesOrderLineItemRefFullName = "Nut-20", SalesOrderLineDesc = "Brass nut" } };
                // The sales order call takes five further string values, here "0" and four blanks,
                // between the rows and the extension map.
                work.PrintTemplateForSalesOrderMultiple("SO", "4", "2", "SO", 1, Label("SO", "SalesOrderLineItemRefFullName", "SalesOrderLineDesc"), rows,
                    "0", "", "", "", "", NoExtension, null, "");
                AssertOnePage(data, "SO");
            }
        }

        [Fact]
        public void SalesOrder_PagePerCopy_TakesOneSerialNumberEach()
        {
            using (var data = new AppData())
            {
                // The row's serial numbers sit in one comma-separated string.
                var row = new clsSalesOrderLine { SalesOrderLineItemRefFullName = "Bolt-10", SalesOrderLineDesc = "Steel bolt", SerialNumber = "S-1,S-2,S-3" };
                var fields = Label("SO", "SalesOrderLineItemRefFullName", "SalesOrderLineDesc", LabelPdf.Text("Serial", "SerialNumber", "S-0", "2.2", "1.6"),
                    LabelPdf.Joined("Copy", "static|itemincrement", "2.2", "1.3"));
                work.PrintTemplateForSalesOrderIncrementCounter("SO", "4", "2", "SO", 3, 3, fields, new ArrayList { row }, "0", "", "", "", "", NoExtension, null, "");
                // Each copy takes the next serial in order: page 1 gets S-1, page 2 gets S-2 and
                // page 3 gets S-3.
                AssertCopies(data, "SO", "S-1", "S-2", "S-3");
                // The same three pages also carry the copy counter beside the serial.
                AssertCopies(data, "SO", "Sample|1", "Sample|2", "Sample|3");
                // The print call rewrites the row's SerialNumber to the last serial it used. A
                // caller reusing the row afterwards sees "S-3" rather than the list.
                Assert.Equal("S-3", row.SerialNumber);
            }
        }

        [Fact]
        public void SalesOrder_CallerValues_JoinInQrCode()
        {
            using (var data = new AppData())
            {
                // The QR code joins four parts from its source; the static part prints the sample
                // text "Box".
                var qr = LabelPdf.Barcode("QR", "qrcode", "static|barcodevalue|entryone|entrytwo", "Box", "0.5", "0.3", "1.2", "1.2");
                // The delimiter is set after construction; it is the separator between the joined
                // parts.
                qr.delimiter = "|";
                var rows = new ArrayList { new clsSalesOrderLine { SalesOrderLineItemRefFullName = "Bolt-10" } };
                // The caller values passed here are "0", "12", "", "PO-77" and "Freight".
                work.PrintTemplateForSalesOrderMultiple("SO", "4", "2", "SO", 1, LabelPdf.Template("SO", "", "4", "2", qr), rows, "0", "12", "", "PO-77", "Freight",
                    NoExtension, null, "");
                // Worked case: static gives "Box", barcodevalue "PO-77", entryone "12" and
                // entrytwo "Freight". These join in the source's order to "Box|PO-77|12|Freight",
                // and neither "0" nor the blank value appears.
                Assert.Equal(new[] { "Box|PO-77|12|Freight" }, LabelPdf.Barcodes(Pdf(data, "SO")));
            }
        }

        [Fact]
        public void SalesReceiptFilter_ExtensionField_JoinsInQrCodeAndDataMatrix()
        {
            using (var data = new AppData())
            {
                // Both codes join the row's item name with the extension field Color.
                var qr = LabelPdf.Barcode("QR", "qrcode", "SalesReceiptLineItemRefFullName|Color", "Box", "0.2", "0.2", "1.2", "1.2");
                var matrix = LabelPdf.Barcode("Matrix", "datamatrix", "SalesReceiptLineItemRefFullName|Color", "D", "3.2", "0.1", "60", "0.6");
                qr.delimiter = matrix.delimiter = "|";
                matrix.imgnewwidth = "0.6";
                var rows = new ArrayList { new clsSalesReceiptLineItems { RefNumber = "R1", SalesReceiptLineTxnLineID = "L1", SalesReceiptQty = "1", SalesReceiptLineItemRefFullName = "Bolt-10" } };
                // The extension row's "refnumber" value "R1&L1" is the receipt row's RefNumber and
                // SalesReceiptLineTxnLineID joined by "&". Its key "COLOR" differs in case from
                // the field's "Color" token, yet it still supplies "Green".
                var extension = new List<Dictionary<string, string>> { new Dictionary<string, string> { { "refnumber", "R1&L1" }, { "COLOR", "Green" } } };
                // "R1" selects the receipt; the printer queue is passed in two places.
                work.GetSalesReceiptUDFFilterOrders("R1", "SR", "4", "2", "sales receipt", LabelPdf.Template("SR", "", "4", "2", qr, matrix), rows, PrinterOut.Queue, extension, PrinterOut.Queue);
                var areas = new[] { new System.Drawing.RectangleF(0, 0, 192, 192), new System.Drawing.RectangleF(290, 0, 94, 90) }; // the QR's half, the Data Matrix's corner
                // Each area is decoded on its own and must yield one code, so the QR code and the
                // Data Matrix must both read "Bolt-10|Green".
                Assert.Equal(new[] { "Bolt-10|Green", "Bolt-10|Green" }, areas.SelectMany(area => LabelPdf.Barcodes(Pdf(data, "SR"), area)).ToArray());
            }
        }

        [Fact]
        public void SalesReceipt_OnePageOfAllRows()
        {
            using (var data = new AppData())
            {
                var rows = new ArrayList { new clsSalesReceiptLineItems { SalesReceiptLineItemRefFullName = "Bolt-10", SalesReceiptLineDesc = "Steel bolt" },
                    new clsSalesReceiptLineItems { SalesReceiptLineItemRefFullName = "Nut-20", SalesReceiptLineDesc = "Brass nut" } };
                // The receipt call takes two counts of 1, then the same five string values as the
                // sales order calls.
                work.PrintTemplateForSalesReceiptMultiple("SR", "4", "2", "SR", 1, 1, Label("SR", "SalesReceiptLineItemRefFullName", "SalesReceiptLineDesc"), rows,
                    "0", "", "", "", "", NoExtension, null, "");
                AssertOnePage(data, "SR");
            }
        }

        [Fact]
        public void SalesReceipt_WrappedDescription_PrintsOnlyItsLines()
        {
            using (var data = new AppData())
            {
                var rows = new ArrayList { new clsSalesReceiptLineItems { SalesReceiptLineItemRefFullName = "Bolt-10", SalesReceiptLineDesc = "Long steel bolt with hex head" } };
                // A single description field, with further text arguments that shape its layout.
                var fields = LabelPdf.Template("SR", "", "4", "2", LabelPdf.Text("Desc", "SalesReceiptLineDesc", "Sample", "0.2", "1.6", "10", "0", "15"));
                work.PrintTemplateForSalesReceiptMultiple("SR", "4", "2", "SR", 1, 1, fields, rows, "0", "", "", "", "", NoExtension, null, "");
                // The page text is split into lines with blanks dropped. It must be exactly the
                // two wrapped parts: no sample text, no unwrapped copy of the description and no
                // third line.
                Assert.Equal(new[] { "Long steel bolt", "with hex head" }, LabelPdf.Text(Pdf(data, "SR")).Split('\n').Select(l => l.Trim()).Where(l => l != "").ToArray());
            }
        }

        [Fact]
        public void SalesReceipt_PagePerCopy_CountsOnlyAssemblies()
        {
            using (var data = new AppData())
            {
                var rows = new ArrayList { new clsSalesReceiptLineItems { SalesReceiptLineItemRefFullName = "Bolt-10", SalesReceiptLineDesc = "Steel bolt" } };
                var fields = Label("SR", "SalesReceiptLineItemRefFullName", "SalesReceiptLineDesc", LabelPdf.Joined("Copy", "static|itemincrement", "2.2", "1.6"));
                // Three copies with the item type "Assembly"; the three 1 arguments after the null
                // are passed as they stand.
                work.PrintTemplateForSalesReceiptIncrementCounter("SR", "4", "2", "SR", 3, 3, fields, rows, "0", "", "", "", "", NoExtension, null, 1, 1, 1, "Assembly", "");
                // For an assembly the counter climbs 1, 2, 3.
                AssertCopies(data, "SR", "Sample|1", "Sample|2", "Sample|3");
                // Same fields and row, but two copies with the item type "Inventory"; this run
                // replaces the first run's PDF.
                work.PrintTemplateForSalesReceiptIncrementCounter("SR", "4", "2", "SR", 2, 2, fields, rows, "0", "", "", "", "", NoExtension, null, 1, 1, 1, "Inventory", "");
                // A non-assembly item keeps the counter at 1 on every copy. The image count of 2
                // shows that the first run's three TIFFs do not remain.
                AssertCopies(data, "SR", "Sample|1", "Sample|1");
            }
        }

        /// <summary>
        /// Row 0 without a parent item, row 1 a sub-item: with SubItemOfBarcode on, each family's barcodes, by the full-name
        /// source (lower half) and by the item-name token (upper half), print the row's own name (an invoice line its parent and name), row 1 the last drawn.
        /// </summary>
        [Theory]
        [InlineData("PO")]
        [InlineData("PO counter")]
        [InlineData("SO")]
        [InlineData("SO counter")]
        [InlineData("SR")]
        [InlineData("SR counter")]
        [InlineData("SR filter")]
        [InlineData("Invoice filter")]
        [InlineData("BA line")]
        [InlineData("BA")]
        public void SubItems_PrintTheirOwnNameInBarcodes(string family)
        {
            using (var data = new AppData())
            {
                // SubItemOfBarcode is stored as "1" before any print call, so every family below
                // prints with the setting on.
                new QBConfiguration().SaveLabelFilePathSettings("1", "SubItemOfBarcode");
                // codes builds a template of two Code 128 barcodes. "Code" at height 0.3 reads the
                // given full-name source, and "Token" at 1.1 reads the family's item-name token
                // with "|" as its delimiter.
                Func<string, string, List<clsTemplateLabelXmlwork>> codes = (source, token) =>
                {
                    var joined = LabelPdf.Barcode("Token", "code128", token, "Sample", "0.2", "1.1", "1.5", "0.4");
                    joined.delimiter = "|";
                    return LabelPdf.Template("Sub", "", "4", "2", LabelPdf.Barcode("Code", "code128", source, "Sample", "0.2", "0.3", "1.5", "0.4"), joined);
                };
                // By default both barcodes must read the sub-item's own name "Nut-20", not
                // "Hardware:Nut-20". The invoice and build-assembly-line cases set their own
                // expectations.
                string[] own = { "Nut-20", "Nut-20" };
                // The filter calls take an empty list of extension rows.
                var none = new List<Dictionary<string, string>>();
                switch (family)
                {
                    case "PO":
                    case "PO counter":
                        // The sub-item row carries its full name, its parent in SubItemOf and its
                        // own name in purchaseordercombineItem.
                        var order = new ArrayList { new clsPurchaseOrderLine { PurchaseOrderLineItemRefFullName = "Bolt-10" },
                            new clsPurchaseOrderLine { PurchaseOrderLineItemRefFullName = "Hardware:Nut-20", SubItemOf = "Hardware", purchaseordercombineItem = "Nut-20" } };
                        // The multiple print takes one copy; the counter print takes two.
                        if (family == "PO") work.PrintTemplateForPOMultiple("Sub", "4", "2", "PO", 1, codes("PurchaseOrderLineItemRefFullName", "Item Name/Number"), order, NoExtension, null, "");
                        else work.PrintTemplateForPOIncrementCounter("Sub", "4", "2", "PO", 2, 2, codes("PurchaseOrderLineItemRefFullName", "Item Name/Number"), order, NoExtension, null, "");
                        break;
                    case "SO":
                    case "SO counter":
                        // Here the parent is in SubItemof and the own name in SalesORderItemName.
                        var sale = new ArrayList { new clsSalesOrderLine { SalesOrderLineItemRefFullName = "Bolt-10" },
                            new clsSalesOrderLine { SalesOrderLineItemRefFullName = "Hardware:Nut-20", SubItemof = "Hardware", SalesORderItemName = "Nut-20" } };
                        var soFields = codes("SalesOrderLineItemRefFullName", "Item Name/Number");
                        if (family == "SO") work.PrintTemplateForSalesOrderMultiple("Sub", "4", "2", "SO", 1, soFields, sale, "0", "", "", "", "", NoExtension, null, "");
                        else work.PrintTemplateForSalesOrderIncrementCounter("Sub", "4", "2", "SO", 2, 2, soFields, sale, "0", "", "", "", "", NoExtension, null, "");
                        break;
                    case "SR":
                    case "SR counter":
                    case "SR filter":
                        // Both receipt rows have RefNumber R1 and quantity 1, so the filter call
                        // with "R1" selects both.
                        var receipt = new ArrayList { new clsSalesReceiptLineItems { RefNumber = "R1", SalesReceiptQty = "1", SalesReceiptLineItemRefFullName = "Bolt-10" },
                            new clsSalesReceiptLineItems { RefNumber = "R1", SalesReceiptQty = "1", SalesReceiptLineItemRefFullName = "Hardware:Nut-20", SubItemof = "Hardware", SalesReceiptItemName = "Nut-20" } };
                        var srFields = codes("SalesReceiptLineItemRefFullName", "Item Name/Number");
                        if (family == "SR") work.PrintTemplateForSalesReceiptMultiple("Sub", "4", "2", "SR", 1, 1, srFields, receipt, "0", "", "", "", "", NoExtension, null, "");
                        else if (family == "SR counter") work.PrintTemplateForSalesReceiptIncrementCounter("Sub", "4", "2", "SR", 2, 2, srFields, receipt, "0", "", "", "", "", NoExtension, null, 1, 1, 1, "Assembly", "");
                        else work.GetSalesReceiptUDFFilterOrders("R1", "Sub", "4", "2", "sales receipt", srFields, receipt, PrinterOut.Queue, none, PrinterOut.Queue);
                        break;
                    case "Invoice filter":
                        // The invoice's sub-item row has only "Nut-20" as its full name, with the
                        // parent in SubItemof.
                        var invoice = new ArrayList { new clsInvoiceLine { RefNumber = "1001", InvoiceLineQuantity = "1", InvoiceLineItemRefFullName = "Bolt-10" },
                            new clsInvoiceLine { RefNumber = "1001", InvoiceLineQuantity = "1", InvoiceLineItemRefFullName = "Nut-20", SubItemof = "Hardware" } };
                        // Invoice 1001 is the one chosen; the second list is empty.
                        work.GetInvUDFFilterOrdersDefault("", new ArrayList { "1001" }, new ArrayList(), "Sub", "4", "2", "invoice", codes("InvoiceLineItemRefFullName", "Item Name/Number"),
                            invoice, PrinterOut.Queue, none, PrinterOut.Queue);
                        // An invoice line prints parent and name, "Hardware:Nut-20", in both
                        // barcodes, built from SubItemof and the full name.
                        own = new[] { "Hardware:Nut-20", "Hardware:Nut-20" };
                        break;
                    case "BA line":
                        // On these build-assembly lines SubItemof holds the whole
                        // "Hardware:Nut-20", and AssemblyItemName is "Kit" on both rows.
                        var lines = new ArrayList { new clsBuildAssemblyLine { AssemblyItemName = "Kit", LineItemName = "Bolt-10" },
                            new clsBuildAssemblyLine { AssemblyItemName = "Kit", LineItemName = "Nut-20", SubItemof = "Hardware:Nut-20" } };
                        work.PrintTemplateForBALineItems("Sub", "4", "2", "build assembly", 1, codes("FullName", "Assembly ItemName"), lines, NoExtension, "");
                        own = new[] { "Kit", "Nut-20" }; // the full-name source prints the assembly here
                        break;
                    case "BA":
                        var builds = new ArrayList { new clsBuildAssembly { FullName = "Bolt-10" },
                            new clsBuildAssembly { FullName = "Hardware:Nut-20", SubItemof = "Hardware:Nut-20", LineItemName = "Nut-20" } };
                        work.PrintTemplateForBAMultiple("Sub", "4", "2", "build assembly", 1, codes("FullName", "Assembly ItemName"), builds, NoExtension, "");
                        break;
                }
                // The two areas split the 384 by 192 page at 96; own lists the expected value for
                // each area in the same order.
                var halves = new[] { new System.Drawing.RectangleF(0, 0, 384, 96), new System.Drawing.RectangleF(0, 96, 384, 96) };
                // Each area must decode to exactly one barcode, and together they must equal own.
                Assert.Equal(own, halves.SelectMany(half => LabelPdf.Barcodes(Pdf(data, "Sub"), half)).ToArray());
            }
        }
    }
}
