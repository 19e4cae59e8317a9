/*
 * Exercises the template store through its public calls. Each test opens an AppData scope, writes
 * a header through Header, adds or edits fields with the Text and Image builders, and then checks
 * the result. Results are checked either through the store's read methods or by loading the XML
 * file at the path File builds. In every test that adds fields, Header runs first, because each
 * field call names a template the header created. Some tests also write or damage files directly
 * to see how the store treats content it did not write itself.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace LabelConnector.Tests
{
    public class TemplateTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so this shared store carries no state
        /// from one test to the next.
        /// </summary>
        private readonly clsTemplateLabelXmlwork work = new clsTemplateLabelXmlwork();

        /// <summary>
        /// Builds a text field whose other properties are fixed, so tests differ only in template,
        /// field name and id. An empty id leaves the Id to the store, and an existing Id lets
        /// Update and Duplicate target that field. Its test data reads back as Widget.
        /// </summary>
        private static clsTemplateLabelXmlwork Text(string template, string name, string id = "")
        {
            return new clsTemplateLabelXmlwork(template, id, "text", name, "Item", "Name", "Widget", "", "0", "", "0", "100", "20", "100",
                "10", "10", "12", "", "10", "10", "", "", "", "", "false", "Left", "Left", "Arial", "1", "", "", "", "BLACK");
        }

        /// <summary>
        /// Builds an image field whose origin image path reads back as logo.png.
        /// </summary>
        private static clsTemplateLabelXmlwork Image(string template, string name)
        {
            return new clsTemplateLabelXmlwork(template, "", "image", name, "logo.png", "logo.png", "true", "0", "50", "40", "5", "5", "5", "5",
                "", "", "", "true", "false", "false");
        }

        /// <summary>
        /// The XML file holding a template, under TemplateImageslist in the data root. Tests load,
        /// overwrite or copy it directly.
        /// </summary>
        private static string File(AppData data, string template) => Path.Combine(data.Data, "TemplateImageslist", template + ".xml");

        /// <summary>
        /// current names the template to look up and name is the one to store, so equal names
        /// create and different names rename. The values item list, 4 and 2 come back from
        /// GetTemplateHeaderInfo in that order.
        /// </summary>
        private bool Header(string current, string name)
        {
            return work.AddUpdateTemplateHeader(new clsTemplateLabelXmlwork(current, name, "item list", "4", "2"));
        }

        [Fact]
        public void Template_HeaderAndFields_AreWrittenAndReadBack()
        {
            using (var data = new AppData())
            {
                Assert.True(Header("Box", "Box"));
                Assert.True(work.AddTemplateDetails(Text("Box", "Name"), "", "item list"));
                Assert.True(work.AddTemplateImageDetails(Image("Box", "Logo")));
                Assert.True(work.AddTemplateLineDetails(new clsTemplateLabelXmlwork("Box", "", "line", "", "", "", "0", "100", "1", "0", "30", "0", "30", "")));

                // Fields come back in the order they were added. The line field was given no name
                // and reads back as Line2.
                var fields = work.GetFieldPropertiesList("Box", "");
                Assert.Equal(new[] { "Name", "Logo", "Line2" }, fields.Select(f => f.fieldname));
                Assert.Equal("Widget", fields[0].testdata);
                Assert.Equal("logo.png", fields[1].originimgpath);
                Assert.Equal(new[] { "item list", "4", "2" }, work.GetTemplateHeaderInfo("Box").Select(f => f.ItemFieldName));
            }
        }

        [Fact]
        public void Header_RenameMovesTheFile()
        {
            using (var data = new AppData())
            {
                Header("Box", "Box");
                // Renaming Box to Crate leaves no Box file, and the Crate file's templatename
                // attribute holds the new name.
                Assert.True(Header("Box", "Crate"));
                Assert.False(System.IO.File.Exists(File(data, "Box")));
                var doc = new XmlDocument();
                doc.Load(File(data, "Crate"));
                Assert.Equal("Crate", doc.SelectSingleNode("/QuickBooks/template/@templatename").Value);
            }
        }

        [Fact]
        public void Field_UpdateDuplicateDelete()
        {
            using (var data = new AppData())
            {
                Header("Box", "Box");
                work.AddTemplateDetails(Text("Box", "Name"), "", "item list");
                work.AddTemplateDetails(Text("Box", "Price"), "", "item list");
                // Two fields added one after the other get different Ids.
                Assert.Equal(2, work.GetFieldPropertiesList("Box", "").Select(f => f.Id).Distinct().Count());
                // more calls than a second has millisecond values, each giving an Id of its own
                Assert.Equal(1001, Enumerable.Range(0, 1001).Select(i => clsTemplateLabelXmlwork.AutoIncrement()).Distinct().Count());
                // The first field is Name, and its Id drives the edits below.
                string id = work.GetFieldPropertiesList("Box", "").First().Id;

                var edit = Text("Box", "Title", id);
                edit.fontsize = "18";
                // The second argument is the field's current name, so this renames Name to Title
                // and stores the new font size.
                Assert.True(work.UpdateTemplateDetails(edit, "Name", "", "item list"));
                var field = work.GetFieldPropertiesList("Box", id).Single();
                Assert.Equal("Title", field.fieldname);
                Assert.Equal("18", field.fontsize);
                // Renaming Title to price fails because Price exists, so the name check ignores
                // case.
                Assert.False(work.UpdateTemplateDetails(Text("Box", "price", id), "Title", "", "item list"));

                // The original stays, and the copy is appended after the existing fields with a
                // (0) suffix.
                Assert.True(work.DuplicateTemplateDetails(Text("Box", "Title", id), "Title", "", "item list"));
                Assert.Equal(new[] { "Title", "Price", "Title(0)" }, work.GetFieldPropertiesList("Box", "").Select(f => f.fieldname));

                // Takes the file path rather than the template name and removes only the field
                // with that Id, so Title(0) remains.
                work.DeletePropertiesField(File(data, "Box"), id);
                Assert.Equal(new[] { "Price", "Title(0)" }, work.GetFieldPropertiesList("Box", "").Select(f => f.fieldname));
            }
        }

        [Fact]
        public void Edits_KeepWhatTheTemplateFileHolds()
        {
            using (var data = new AppData())
            {
                Header("Box", "Box");
                work.AddTemplateDetails(Text("Box", "Name"), "", "item list");
                string id = work.GetFieldPropertiesList("Box", "").Single().Id;
                var doc = new XmlDocument();
                doc.Load(File(data, "Box"));
                var old = doc.SelectSingleNode("//field/delimiter"); // a field saved before delimiters
                // After this removal the update below must still store a delimiter even though the
                // element is gone.
                old.ParentNode.RemoveChild(old);
                doc.Save(File(data, "Box"));
                var edit = Text("Box", "Name", id);
                edit.barcodestring = "Code";
                edit.delimiter = "|";
                Assert.True(work.UpdateTemplateDetails(edit, "Name", "", "item list"));
                var field = work.GetFieldPropertiesList("Box", id).Single();
                Assert.Equal(new[] { "Code", "|" }, new[] { field.barcodestring, field.delimiter });

                // An unclosed document makes both Update and Add return false and leaves the file
                // text as written.
                System.IO.File.WriteAllText(File(data, "Box"), "<QuickBooks><template>");
                Assert.False(work.UpdateTemplateDetails(edit, "Name", "", "item list"));
                Assert.False(work.AddTemplateDetails(Text("Box", "Price"), "", "item list"));
                Assert.Equal("<QuickBooks><template>", System.IO.File.ReadAllText(File(data, "Box")));
            }
        }

        [Fact]
        public void AddField_RefusesANameTakenInAnyCase()
        {
            using (var data = new AppData())
            {
                Header("Box", "Box");
                work.AddTemplateDetails(Text("Box", "Name"), "", "item list");
                // A trailing space or another case still counts as the same name, for text and
                // image fields alike, so only one field remains.
                Assert.False(work.AddTemplateDetails(Text("Box", "name "), "", "item list"));
                Assert.False(work.AddTemplateImageDetails(Image("Box", "NAME")));
                Assert.Single(work.GetFieldPropertiesList("Box", ""));
            }
        }

        [Fact]
        public void ImportChecks()
        {
            using (var data = new AppData())
            {
                Header("Box", "Box");
                System.IO.File.Copy(File(data, "Box"), File(data, "Copy"));
                // The copied file still carries Box as its template name, followed by the three
                // header values, until UpdateTemplateAttribute sets the name to Copy.
                Assert.Equal(new[] { "1:Box", "2:item list", "3:4", "4:2" }, AppData.Names(work.CheckImportXmlFormat("Copy")));
                Assert.True(work.UpdateTemplateAttribute("Copy"));
                Assert.Equal("Copy", work.CheckImportXmlFormat("Copy")[0].ItemFieldName);

                // A template file is not taken for a report, while a root XtraReport element named
                // XtraReport is.
                Assert.False(work.CheckSpecialReportImportXmlFormat("Copy"));
                System.IO.File.WriteAllText(File(data, "Report"), "<XtraReport Name=\"XtraReport\" />");
                Assert.True(work.CheckSpecialReportImportXmlFormat("Report"));
            }
        }

        [Fact]
        public void TemplateNameList_ListsTheLabelPdfsAfterThePlaceholder()
        {
            using (var data = new AppData())
            {
                // Only the pdf becomes an entry after the fixed placeholder, and the xml with the
                // same base name adds nothing.
                System.IO.File.WriteAllText(Path.Combine(data.Data, "ZPLFormat", "Box.pdf"), "");
                System.IO.File.WriteAllText(Path.Combine(data.Data, "ZPLFormat", "Box.xml"), "");
                Assert.Equal(new[] { "---Select Template---", "Box" }, work.GetTemplateNameList().Select(f => f.ItemFieldName));
            }
        }

        [Fact]
        public void DeleteResizeImage_DeletesThatImageOfThatTemplateOnly()
        {
            using (var data = new AppData())
            {
                foreach (string folder in new[] { "OriginalImages", "ResizeImages" })
                {
                    Directory.CreateDirectory(Path.Combine(data.Data, folder, "Box"));
                    foreach (string file in new[] { "logo.png", "logo.bmp", "other.png" })
                        System.IO.File.WriteAllText(Path.Combine(data.Data, folder, "Box", file), "");
                }
                // Removes files with base name logo, whatever their extension, from both image
                // folders of Box, and leaves other.png in each.
                work.DeleteResizeImage("logo", "Box");
                foreach (string folder in new[] { "OriginalImages", "ResizeImages" })
                    Assert.Equal(new[] { "other.png" }, Directory.GetFiles(Path.Combine(data.Data, folder, "Box")).Select(Path.GetFileName));
            }
        }
    }
}
