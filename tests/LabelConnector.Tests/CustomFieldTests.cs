/*
 * These tests check that extra CSV columns become numbered item custom fields, that they are
 * stored in a label template once and read back through five list methods, and that a column
 * already known as a custom field makes the whole read fail with a message. AppData gives each
 * test a temporary root, template files and captured messages.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace LabelConnector.Tests
{
    public class CustomFieldTests
    {
        private readonly clsTemplateLabelXmlwork work = new clsTemplateLabelXmlwork();

        /// <summary>
        /// Writes a header and one data row: the item name column, then a plain column and one with
        /// spaces, a slash and a hash, and returns the file's path.
        /// </summary>
        private static string Csv(AppData data)
        {
            string csv = Path.Combine(data.Root, "items.csv");
            File.WriteAllLines(csv, new[] { "ItemFullName,Color,Bin Loc/Shelf #2", "Widget,Red,A1" });
            return csv;
        }

        [Fact]
        public void CsvCustomFields_AreStoredInATemplateOnceAndReadBack()
        {
            using (var data = new AppData())
            {
                // The item name column is dropped, and the other columns are numbered from 1 in
                // header order even though the existing field already has number 1.
                var fields = work.GetItemCustomFieldsFromCSV(Csv(data), new List<QuickBooksField> { new QuickBooksField(1, "Size") });
                Assert.Equal(new[] { "1:Color", "2:Bin Loc/Shelf #2" }, AppData.Names(fields));

                string template = data.Template("Box");
                work.ItemFieldList(fields, template);
                // Storing, deleting and storing again must leave one copy of each field, as the
                // asserts below expect.
                work.Deletecustomfieldxmlnode(template);
                work.ItemFieldList(fields, template);

                // The stored key keeps only letters and digits: "Bin Loc/Shelf #2" becomes
                // "BinLocShelf2".
                string[] stored = { "Color:Color", "BinLocShelf2:Bin Loc/Shelf #2" };
                string[] header = { "transtype:item list", "width:4", "height:2" };
                // Each list differs in whether it starts with a placeholder and whether it
                // includes the template header's values.
                Assert.Equal(new[] { "0:---Select field---" }.Concat(stored), AppData.Names(work.GetItemCustomFieldListfromxml(template)));
                Assert.Equal(new[] { "0:---Select field---" }.Concat(header).Concat(stored), AppData.Names(work.GetItemFieldListfromxml(template)));
                Assert.Equal(header.Concat(stored), AppData.Names(work.GetMultiItemFieldListfromxml(template)));
                Assert.Equal(new[] { " : " }.Concat(header).Concat(stored), AppData.Names(work.FillCustomfieldListfromxml(template)));
                Assert.Equal(new[] { " : " }.Concat(header).Concat(stored), AppData.Names(work.FillCustomfieldListSingleInvoice(template)));
            }
        }

        [Fact]
        public void CsvColumnThatIsAlreadyACustomField_IsRefused()
        {
            using (var data = new AppData())
            {
                // The clash gives null rather than a partial list, and exactly one message naming
                // the column.
                Assert.Null(work.GetItemCustomFieldsFromCSV(Csv(data), new List<QuickBooksField> { new QuickBooksField(1, "Color") }));
                Assert.Contains("Color already exists", data.Messages.Single());
            }
        }
    }
}
