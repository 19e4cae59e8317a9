/*
 * UI tests of the build-assembly macro screen, which is opened the way the program opens it: the
 * main screen is shown and the macro screen is taken from a static field. Templates are chosen
 * from the available list, gathered in a selected list and moved into the DGqtychange grid with a
 * quantity. The grid is then saved as a named macro in Macros/MacroLists.xml, or through savegrid
 * into a Macro folder of template copies. Private handlers are run through Call and controls are
 * reached by name through Get. Each test checks the messages recorded in data.Messages, the grid
 * and the saved XML.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using static LabelConnector.Tests.AppData;

namespace LabelConnector.Tests
{
    public class MacroScreenTests
    {
        /// <summary>Starts as the program does: the main screen opens the macro screen.</summary>
        private static Frmbuildassemblysettings Start(out frmBuildAssemblyMainScreen main)
        {
            // The static field is cleared first, so a form left over from an earlier test can't be
            // returned. Start returns whatever the main screen stored there.
            Frmbuildassemblysettings.objfrminvoiceconfigs = null;
            main = new frmBuildAssemblyMainScreen();
            main.Show();
            // The field is read only after Pump, once showing the main screen has opened the macro
            // screen.
            Pump();
            return Frmbuildassemblysettings.objfrminvoiceconfigs;
        }

        private static void Select(Frmbuildassemblysettings form, string list, string item)
        {
            // Setting SelectedItem chooses the entry the same way a click in the list would,
            // before the add button runs.
            ListBox box = Get<ListBox>(form, list);
            box.SelectedItem = item;
        }

        /// <summary>
        /// All macros share this one file, with one element per macro name under MacroList.
        /// </summary>
        private static string MacroFile(AppData data) => Path.Combine(data.Data, "Macros", "MacroLists.xml");

        [Fact]
        public void Start_OpensMacroScreen_AndClosingItClosesTheMainScreen()
        {
            using (var data = new AppData())
            {
                data.Template("Box");
                var form = Start(out var main);
                Assert.True(form.Visible);
                Assert.Equal(new[] { "Box.xml" }, Get<ListBox>(form, "LstTemplateavailable").Items.Cast<string>());
                // With no macro saved yet, the combo holds only its placeholder entry.
                Assert.Equal(new[] { "-- Select Macro --" }, Get<ComboBox>(form, "MacroLists").Items.Cast<string>());
                form.Close();
                Pump();
                // Closing the macro screen disposes the main screen as well.
                Assert.True(main.IsDisposed);
            }
        }

        [Fact]
        public void Start_WithNoTemplateFolderSaved_AsksForIt()
        {
            using (var data = new AppData())
            {
                // A blank value is saved under this key, and the screen then shows the one
                // template-path message and lists nothing.
                new QBConfiguration().SaveLabelFilePathSettings("", "groupOrderdate");
                var form = Start(out _);
                Assert.Equal(new[] { "Please save the template path in general settings." }, data.Messages);
                Assert.Empty(Get<ListBox>(form, "LstTemplateavailable").Items);
            }
        }

        [Fact]
        public void Macro_SaveChooseUpdateDelete()
        {
            using (var data = new AppData())
            {
                data.Template("Box");
                data.Template("Pallet");
                var form = Start(out var main);
                var grid = Get<DataGridView>(form, "DGqtychange");
                Select(form, "LstTemplateavailable", "Box.xml");
                Call(form, "btnadd_Click", null, null);
                Assert.Equal(new[] { "Box.xml" }, Get<ListBox>(form, "LstTemplateSelected").Items.Cast<string>());
                // button1_Click moves the selected templates into the grid with a quantity of "1"
                // and empties the selected list.
                Call(form, "button1_Click", null, null);
                Assert.Equal("Box.xml", grid.Rows[0].Cells["Templates"].Value);
                Assert.Equal("1", grid.Rows[0].Cells["Qty"].Value);
                Assert.Empty(Get<ListBox>(form, "LstTemplateSelected").Items);

                Get<TextBox>(form, "txtFolder").Text = "Mac1";
                form.button2_Click(null, null);
                Assert.Contains("Selected Templates Has Been Saved", data.Messages);
                var macros = Get<ComboBox>(form, "MacroLists");
                Assert.Equal(new[] { "-- Select Macro --", "Mac1" }, macros.Items.Cast<string>());

                macros.SelectedItem = "Mac1";
                // Choosing a saved macro reloads the grid with the name without ".xml", even
                // though the file stores "Box.xml", and it shows the Update button.
                Assert.Equal("Box", grid.Rows[0].Cells["Templates"].Value);
                Assert.True(Get<Button>(form, "Update").Visible);
                grid.Rows[0].Cells["Qty"].Value = "3";
                Call(form, "Update_Click", null, null);
                var doc = new XmlDocument();
                doc.Load(MacroFile(data));
                Assert.Equal("Box.xml", doc.SelectSingleNode("/MacroList/Mac1/List/TemplateName").InnerText);
                Assert.Equal("3", doc.SelectSingleNode("/MacroList/Mac1/List/Quantity").InnerText);

                macros.SelectedItem = "Mac1";
                // The macro is chosen again before the delete. Deleting it removes its element
                // from the file and closes the main screen.
                Call(form, "macroDelete_Click", null, null);
                doc.Load(MacroFile(data));
                Assert.Null(doc.SelectSingleNode("/MacroList/Mac1"));
                Assert.True(main.IsDisposed);
            }
        }

        [Fact]
        public void Move_RefusesAFileThatIsNoTemplate_AndMovesAllTheOthers()
        {
            using (var data = new AppData())
            {
                data.Template("Box");
                // This file ends in .xml but holds no template, so the screen refuses it.
                File.WriteAllText(Path.Combine(data.Templates, "Notes.xml"), "<notes/>");
                var form = Start(out _);
                Select(form, "LstTemplateavailable", "Notes.xml");
                Call(form, "btnadd_Click", null, null);
                Assert.Empty(Get<ListBox>(form, "LstTemplateSelected").Items);
                // A refused move leaves the removetemplate setting reading "false".
                Assert.Equal("false", new QBConfiguration().GetLabelConfigSettings("removetemplate"));

                // Add-all moves both files, the refused one included, but only Box.xml reaches the
                // grid; the row after it has no template.
                Call(form, "btnaddall_Click", null, null);
                Assert.Equal(2, Get<ListBox>(form, "LstTemplateSelected").Items.Count);
                Call(form, "button1_Click", null, null);
                var grid = Get<DataGridView>(form, "DGqtychange");
                Assert.Equal("Box.xml", grid.Rows[0].Cells["Templates"].Value);
                Assert.Null(grid.Rows[1].Cells["Templates"].Value);
            }
        }

        [Fact]
        public void AddToMacro_WarnsOfATemplateAlreadyAdded()
        {
            using (var data = new AppData())
            {
                data.Template("Box");
                var form = Start(out _);
                for (int i = 0; i < 2; i++)
                {
                    Select(form, "LstTemplateavailable", "Box.xml");
                    Call(form, "btnadd_Click", null, null);
                    Call(form, "button1_Click", null, null);
                    // In the second round, addtemp finds Box.xml already in the grid.
                    Call(form, "addtemp");
                }
                // Exactly one warning is raised over the two rounds, and the grid ends with two
                // rows.
                Assert.Single(data.Messages, m => m.StartsWith("You cannot add the template again"));
                Assert.Equal(2, Get<DataGridView>(form, "DGqtychange").Rows.Count);
            }
        }

        [Fact]
        public void Save_RefusesABlankOrTakenName()
        {
            using (var data = new AppData())
            {
                data.Template("Box");
                var form = Start(out _);
                var name = Get<TextBox>(form, "txtFolder");
                name.Text = "Mac1";
                form.button2_Click(null, null);
                // The first check is for an empty grid: saving with nothing moved gives this
                // message and writes no file.
                Assert.Equal("Please select build assembly templates and add to Macro", data.Messages.Last());
                Assert.False(File.Exists(MacroFile(data)));

                Call(form, "btnaddall_Click", null, null);
                Call(form, "button1_Click", null, null);
                name.Text = " ";
                form.button2_Click(null, null);
                // A name of only spaces counts as blank.
                Assert.Equal("Please enter a name to save the macro!", data.Messages.Last());
                Assert.False(File.Exists(MacroFile(data)));

                name.Text = "Mac1";
                form.button2_Click(null, null);
                // After a successful save, the same templates under the same name are refused. The
                // file keeps a single Mac1 element.
                Call(form, "btnLoadTemp_Click", null, null);
                Call(form, "btnaddall_Click", null, null);
                Call(form, "button1_Click", null, null);
                name.Text = "Mac1";
                form.button2_Click(null, null);
                Assert.StartsWith("Macro Name already exist", data.Messages.Last());
                var doc = new XmlDocument();
                doc.Load(MacroFile(data));
                Assert.Single(doc.SelectNodes("/MacroList/Mac1"));
            }
        }

        [Fact]
        public void MacroNameAndQuantityRules()
        {
            using (var data = new AppData())
            {
                var form = Start(out _);
                var name = Get<TextBox>(form, "txtFolder");
                // A name that starts with a digit or holds a hyphen is cleared, with one message
                // each. That is why there are two messages, while "Abc1" is kept.
                foreach (string bad in new[] { "1abc", "ab-c" })
                {
                    name.Text = bad;
                    Assert.Equal("", name.Text);
                }
                name.Text = "Abc1";
                Assert.Equal("Abc1", name.Text);
                Assert.Equal(2, data.Messages.Count);

                // In the quantity grid, a letter's key press is marked Handled and so dropped,
                // while a digit goes through.
                var letter = new KeyPressEventArgs('x');
                Call(form, "DGqtychange_KeyPress", null, letter);
                var digit = new KeyPressEventArgs('5');
                Call(form, "DGqtychange_KeyPress", null, digit);
                Assert.True(letter.Handled);
                Assert.False(digit.Handled);
            }
        }

        [Fact]
        public void SaveGrid_CopiesTheTemplatesAndHandsTheMacroToThePrintScreen()
        {
            using (var data = new AppData())
            {
                data.Template("Box");
                var form = Start(out _);
                Call(form, "btnaddall_Click", null, null);
                Call(form, "button1_Click", null, null);
                Get<DataGridView>(form, "DGqtychange").Rows[0].Cells["Qty"].Value = "2";
                Get<TextBox>(form, "txtFolder").Text = "Set1";
                // savegrid copies each template into Templates/Macro/<name>, writes a non-empty
                // PDF under ZPLFormat, and puts one Movie with the grid's quantity into
                // frmPrintLabel's static list.
                form.savegrid();
                Assert.True(File.Exists(Path.Combine(data.Templates, "Macro", "Set1", "Box.xml")));
                Assert.True(new FileInfo(Path.Combine(data.Data, "ZPLFormat", "Box.pdf")).Length > 0);
                var saved = (Frmbuildassemblysettings.Movie)ALLALIO.frmPrintLabel.alSalesOrdersLinesaved.Cast<object>().Single();
                Assert.Equal(2, saved.QTY);

                // A second savegrid with the same name finds the folder already there and only
                // shows the message.
                form.savegrid();
                Assert.Equal("Folder Name Is Already Exixts", data.Messages.Last());
            }
        }
    }
}
