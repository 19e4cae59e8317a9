/*
 * Tests of the invoice and item label prints, which call clsTemplateLabelXmlwork's print methods
 * with hand-built invoice lines and item details and then use LabelPdf to read back the PDF under
 * ZPLPrint: its page count, its page size, the words of each page in reading order, and the
 * barcodes ZXing decodes. The image files each job leaves under PdfPrintImagesList are listed too.
 * Each test does its work inside its own AppData, which it disposes at the end. The shared helpers
 * build one invoice line, one custom COLOR value and templates whose fields sit at fixed heights,
 * so every assertion can name the words of a page in order.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ALLALIO;
using Xunit;

namespace LabelConnector.Tests
{
    /// <summary>Invoice and item labels: each job's PDF under ZPLPrint and its images under PdfPrintImagesList.</summary>
    public class InvoiceItemLabelTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so each test gets its own worker.
        /// </summary>
        private readonly clsTemplateLabelXmlwork work = new clsTemplateLabelXmlwork();

        /// <summary>
        /// Across the tests the price "1234.5" prints as "1,234.50", the sub-item Parts shows up
        /// only in the barcode, and RefNumber 1001 appears in the joined counter field.
        /// </summary>
        private static clsInvoiceLine Widget() => new clsInvoiceLine { RefNumber = "1001", InvoiceLineItemRefFullName = "Widget", SubItemof = "Parts", InvoiceLineDesc = "Blue widget", SalesPrice = "1234.5", InvoiceLineQuantity = "2" };

        /// <summary>
        /// The COLOR field's test data is "Red", yet every invoice page prints "Green", so the
        /// value comes from this dictionary, keyed by the field's source.
        /// </summary>
        private static Dictionary<string, string> Color() => new Dictionary<string, string> { { "COLOR", "Green" } };

        /// <summary>Text fields of an invoice template, one line each from the top, and a Code 128 of the item.</summary>
        private static List<clsTemplateLabelXmlwork> InvoiceTemplate(params clsTemplateLabelXmlwork[] more)
        {
            // Item and Color both sit at 1.8 in and Price at 1.6 in, so the words of a page start
            // with Widget, Green, 1,234.50. The extra fields follow by height, and the barcode's
            // printed text comes last.
            var fields = new List<clsTemplateLabelXmlwork> {
                LabelPdf.Text("Item", "InvoiceLineItemRefFullName", "Sample", "0.1", "1.8"),
                LabelPdf.Text("Price", "SalesPrice", "1", "0.1", "1.6"),
                LabelPdf.Text("Color", "COLOR", "Red", "2", "1.8"),
                LabelPdf.Barcode("Bars", "code128", "InvoiceLineItemRefFullName", "Sample", "0.1", "0.2", "1", "0.4"),
            };
            // The extra fields go after the four base fields, and all of them are stored under
            // template Inv at 4 by 2 inches.
            return LabelPdf.Template("Inv", "invoice", "4", "2", fields.Concat(more).ToArray());
        }

        /// <summary>
        /// Trimming first stops Regex.Split from putting empty strings at either end, for example
        /// for the page's leading blank line.
        /// </summary>
        private static string[] Words(string page) => Regex.Split(page.Trim(), @"\s+");

        /// <summary>
        /// The names are sorted so that the order doesn't depend on the directory listing. A
        /// one-label job leaves "&lt;template&gt;.Tiff", while a job with one page per copy leaves
        /// numbered "n.tiff" files.
        /// </summary>
        private static string[] Images(AppData data, string template) => Directory.GetFiles(Path.Combine(data.Data, "PdfPrintImagesList", template)).Select(Path.GetFileName).OrderBy(f => f).ToArray();

        [Fact]
        public void InvoiceLabel_OnePageWithTheLineValuesAndTheSubItemNameInTheBarcode()
        {
            using (var data = new AppData())
            {
                // With SubItemOfBarcode set to "1", the Item text field still prints Widget, but
                // the barcode and its printed text read Parts:Widget.
                new QBConfiguration().SaveLabelFilePathSettings("1", "SubItemOfBarcode");
                var fields = InvoiceTemplate(LabelPdf.Text("Desc", "InvoiceLineDesc", "Sample", "0.1", "1.4"), LabelPdf.Text("Qty", "PrintLblQty", "1", "2", "1.6"));
                // The 4 passed here is what the PrintLblQty field prints, not the line's quantity
                // of 2.
                work.PrintTemplateForInvoiceMultiple("Inv", "4", "2", "invoice", 4, fields, new ArrayList { Widget() }, Color(), null);

                string pdf = Path.Combine(data.Data, "ZPLPrint", "Inv.pdf");
                Assert.Equal(1, LabelPdf.Pages(pdf));
                // 384 by 192 points is 4 by 2 inches at 72 points an inch.
                Assert.Equal(new System.Drawing.SizeF(384, 192), LabelPdf.PageSize(pdf));
                Assert.Equal(new[] { "Widget", "Green", "1,234.50", "4", "Blue", "widget", "Parts:Widget" }, Words(LabelPdf.PageTexts(pdf)[0]));
                Assert.Equal(new[] { "Parts:Widget" }, LabelPdf.Barcodes(pdf));
                Assert.Equal(new[] { "Inv.Tiff" }, Images(data, "Inv"));
            }
        }

        [Fact]
        public void InvoiceLabelWithSerialNumbers_OnePagePerCopyWithItsSerial()
        {
            using (var data = new AppData())
            {
                var fields = InvoiceTemplate(LabelPdf.Text("Serial", "serialnumber", "SN", "2", "1.6"), LabelPdf.Text("Copy", "itemincrement", "1", "2", "1.4"),
                    LabelPdf.Joined("Wrapped", "InvoiceLineItemRefFullName|COLOR", "0.1", "1.2", wordwrap: "30"));
                // Three copies share two serial numbers. The third page prints no serial, so its
                // word list is one shorter, while itemincrement still counts 1, 2, 3.
                work.PrintTemplateForInvoiceWithSerialNumbers("Inv", "4", "2", "invoice", 3, 3, fields, new ArrayList { Widget() }, new[] { "SN-1", "SN-2" }, Color(), null, "", "", "");

                string[] pages = LabelPdf.PageTexts(Path.Combine(data.Data, "ZPLPrint", "Inv.pdf"));
                // "Widget|Green" is the Joined field. The trailing "Widget" is the barcode's
                // printed text, without the Parts prefix in this test.
                Assert.Equal(new[] { "Widget", "Green", "1,234.50", "SN-1", "1", "Widget|Green", "Widget" }, Words(pages[0]));
                Assert.Equal(new[] { "Widget", "Green", "1,234.50", "SN-2", "2", "Widget|Green", "Widget" }, Words(pages[1]));
                Assert.Equal(new[] { "Widget", "Green", "1,234.50", "3", "Widget|Green", "Widget" }, Words(pages[2]));
                Assert.Equal(3, pages.Length);
                Assert.Equal(new[] { "1.tiff", "2.tiff", "3.tiff" }, Images(data, "Inv"));
            }
        }

        [Fact]
        public void InvoiceLabelOrderIncrement_OnePagePerCopyNumbered()
        {
            using (var data = new AppData())
            {
                var fields = InvoiceTemplate(LabelPdf.Text("Order", "orderincrement", "1", "2", "1.6"), LabelPdf.Text("Of", "PrintLblQty", "1", "2", "1.4"),
                    LabelPdf.Text("Entry", "entryone", "E", "2", "1.2"));
                // This call, given 2 and 5, yields two pages. PrintLblQty prints 2 on both pages,
                // and entryone prints the "DEC-7" passed in.
                work.PrintTemplateForInvoiceOrderIncrement("Inv", "4", "2", "invoice", 2, 5, fields, new ArrayList { Widget() }, Color(), null, "", "DEC-7", "");

                string[] pages = LabelPdf.PageTexts(Path.Combine(data.Data, "ZPLPrint", "Inv.pdf"));
                Assert.Equal(new[] { "Widget", "Green", "1,234.50", "1", "2", "DEC-7", "Widget" }, Words(pages[0]));
                Assert.Equal(new[] { "Widget", "Green", "1,234.50", "2", "2", "DEC-7", "Widget" }, Words(pages[1]));
                Assert.Equal(new[] { "1.tiff", "2.tiff" }, Images(data, "Inv"));
            }
        }

        [Fact]
        public void InvoiceLabelIncrementCounter_OnePagePerCopyCounted()
        {
            using (var data = new AppData())
            {
                var fields = InvoiceTemplate(LabelPdf.Text("Copy", "itemincrement", "1", "2", "1.6"), LabelPdf.Joined("Joined", "RefNumber|itemincrement", "0.1", "1.4"));
                work.PrintTemplateForInvoiceIncrementCounter("Inv", "4", "2", "invoice", 3, 3, fields, new ArrayList { Widget() }, Color(), null, "", "", "");

                string[] pages = LabelPdf.PageTexts(Path.Combine(data.Data, "ZPLPrint", "Inv.pdf"));
                // Index 3 is the Copy counter after the three fixed words, and index 4 is the
                // Joined field, "1001|n" for copy n.
                Assert.Equal(new[] { "1", "2", "3" }, pages.Select(p => Words(p)[3]));
                Assert.Equal(new[] { "1001|1", "1001|2", "1001|3" }, pages.Select(p => Words(p)[4]));
                Assert.Equal(new[] { "1.tiff", "2.tiff", "3.tiff" }, Images(data, "Inv"));
            }
        }

        /// <summary>
        /// Item fields read clsItemDetails properties by name, COLOR comes from CustomItem, and the
        /// QR code encodes the description.
        /// </summary>
        private static List<clsTemplateLabelXmlwork> ItemTemplate(params clsTemplateLabelXmlwork[] more) => LabelPdf.Template("Item", "item list", "4", "2", new[] {
            LabelPdf.Text("Name", "itemname", "Sample", "0.1", "1.8"),
            LabelPdf.Text("Price", "salesprice", "1", "0.1", "1.6"),
            LabelPdf.Text("Color", "COLOR", "Red", "2", "1.8"),
            LabelPdf.Text("Lot", "lotno", "L", "2", "1.6"),
            LabelPdf.Barcode("Bars", "code128", "itemname", "Sample", "0.1", "0.2", "1", "0.4"),
            LabelPdf.Barcode("Square", "qrcode", "description", "Sample", "2.8", "0.1", "0.8", "0.8") }.Concat(more).ToArray());

        /// <summary>
        /// Description is the name plus " desc", so Widget's QR code decodes to "Widget desc".
        /// </summary>
        private static clsItemDetails Item(string name, string sub, string price, string color) =>
            new clsItemDetails { itemname = name, subitemof = sub, description = name + " desc", salesprice = price, CustomItem = new Dictionary<string, string> { { "COLOR", color } } };

        [Fact]
        public void ItemLabel_OneItemWithItsValuesAndTheSubItemNameInTheBarcode()
        {
            using (var data = new AppData())
            {
                new QBConfiguration().SaveLabelFilePathSettings("1", "SubItemOfBarcode");
                // "LOT-9" is what the lotno field prints.
                work.PrintTemplateForItems("Item", "4", "2", "item list", "LOT-9", "", "5", 1, ItemTemplate(), new ArrayList { Item("Widget", "Parts", "1234.5", "Green") }, "");

                string pdf = Path.Combine(data.Data, "ZPLPrint", "Item.pdf");
                Assert.Equal(1, LabelPdf.Pages(pdf));
                Assert.Equal(new[] { "Widget", "Green", "1,234.50", "LOT-9", "Parts:Widget" }, Words(LabelPdf.PageTexts(pdf)[0]));
                // LabelPdf returns the barcode texts sorted, so Code 128 comes before the QR text
                // here.
                Assert.Equal(new[] { "Parts:Widget", "Widget desc" }, LabelPdf.Barcodes(pdf));
                Assert.Equal(new[] { "Item.Tiff" }, Images(data, "Item"));
            }
        }

        [Fact]
        public void ItemLabel_SeveralItemsOnOnePage()
        {
            using (var data = new AppData())
            {
                // The description is rotated 30 degrees and wrapped, with non-default LabelAlign
                // and textAlign values, which exercises the path that measures the text.
                var slanted = LabelPdf.Text("Desc", "description", "Sample", "1", "1", orientation: "30", wordwrap: "20");
                slanted.LabelAlign = "1";
                slanted.textAlign = "3";
                // Both items land on one page. Gadget has no sub-item, and its price of 7 prints
                // as "7.00".
                work.PrintTemplateForMultipleItems("Item", "4", "2", "item list", 1, "LOT-9", "lotno", "", "", "5", "", "", ItemTemplate(slanted),
                    new ArrayList { Item("Widget", "Parts", "1234.5", "Green"), Item("Gadget", null, "7", "Red") }, "");
                Assert.Empty(System.Windows.Forms.Application.OpenForms.OfType<frmgetsize>()); // each measuring form is closed

                string pdf = Path.Combine(data.Data, "ZPLPrint", "Item.pdf");
                Assert.Equal(1, LabelPdf.Pages(pdf));
                string text = LabelPdf.Text(pdf);
                // The values are only looked for somewhere in the text, not in order, since two
                // items and a rotated field share the page.
                foreach (string value in new[] { "Widget", "Gadget", "1,234.50", "7.00", "Red", "LOT-9" })
                    Assert.Contains(value, text);
                Assert.Equal(new[] { "Item.Tiff" }, Images(data, "Item"));
            }
        }
    }
}
