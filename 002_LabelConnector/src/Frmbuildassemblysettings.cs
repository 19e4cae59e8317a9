/*
 * Lets the user build named macros, each a list of XML label templates with a print quantity, and
 * save, edit or delete them in MacroLists.xml under the application's Macros folder in %appdata%.
 * Template file names are read from the folder stored in the "groupOrderdate" setting into the
 * available list, moved to the selected list with the arrow buttons, and then copied into the
 * DGqtychange grid with a default quantity of 1. Saving writes one element named after the macro
 * under the MacroList root, holding a List element with TemplateName and Quantity children for
 * each grid row. Choosing a saved macro in the MacroLists combo loads its rows back into the grid
 * and swaps the name box and Save button for Update and Delete. Choosing the placeholder entry
 * returns the form to create mode.
 */
using NReco.PdfRenderer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Collections;
using System.Drawing.Printing;
using ALLALIO;
namespace LabelConnector
{
    public partial class Frmbuildassemblysettings : Form
    {
        /// <summary>
        /// Holds the single form instance handed out by GetInstance; nothing in this class clears
        /// it.
        /// </summary>
        public static Frmbuildassemblysettings objfrminvoiceconfigs;
        public object Item { get; private set; }
        public string modelName { get; set; }
        List<Movie> editDescs = new List<Movie>();
        List<Movie> authorsRange = new List<Movie>();
        ArrayList alSalesOrdersLine = new ArrayList();
        /// <summary>
        /// Used only for its GetselectedtemplateOnApps call; a template is moved or added to the
        /// grid only after that call has run on the template's full path.
        /// </summary>
        ALLALIO.frmPrintLabel printlabel = new ALLALIO.frmPrintLabel();
        /// <summary>
        /// Reads and writes named settings; "groupOrderdate" is used throughout as the folder
        /// holding the XML templates, and "removetemplate" gates the moves in moveItems and the PDF
        /// step in savegrid.
        /// </summary>
        QBConfiguration lobjQBConfiguration = new QBConfiguration();
        string printTempName = string.Empty;
        public Frmbuildassemblysettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One grid row as savegrid reads it: the template file name and its quantity parsed as an
        /// integer.
        /// </summary>
        public class Movie
        {
            public string Template { get; set; }

            public int QTY { get; set; }
        }

        /// <summary>
        /// One grid row as the save and update handlers write it to the macro file; the quantity
        /// stays text so it goes into the XML unchanged.
        /// </summary>
        public class Macros
        {
            public string macroName { get; set; }

            public string templateName { get; set; }

            public string quantity { get; set; }
        }

        /// <summary>
        /// Creates the form on the first call and returns that same object on every later call.
        /// </summary>
        public static Frmbuildassemblysettings GetInstance()
        {
            if (objfrminvoiceconfigs == null)
            {
                objfrminvoiceconfigs = new Frmbuildassemblysettings();
            }
            return objfrminvoiceconfigs;
        }
        /// <summary>
        /// The "&lt;&lt;" button: moves every selected template back to the available list.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (LstTemplateSelected.Items.Count > 0)
                moveAllItems(LstTemplateSelected, LstTemplateavailable);
        }
        /// <summary>
        /// Moves the one highlighted item from one list box to the other, and clears the macro name
        /// box first.
        /// </summary>
        private void moveItems(ListBox from, ListBox to)
        {
            txtFolder.Text = string.Empty;
            // Sets the gate to "true" before the template lookup; the move below goes ahead only
            // if the value read back after that lookup is still "true".
            lobjQBConfiguration.SaveLabelFilePathSettings("true", "removetemplate");
            object xmlactiveItem = from.SelectedItem;
            string removed_template = "";
            string selectedFile = "";
            string path = lobjQBConfiguration.GetLabelConfigSettings("groupOrderdate");
            string filePath = string.Empty;

            // With no item highlighted, the null-conditional leaves the path as the folder
            // followed by a trailing backslash.
            filePath = Environment.ExpandEnvironmentVariables(path + "\\" + (xmlactiveItem?.ToString()));
            selectedFile = printlabel.GetselectedtemplateOnApps(filePath.ToString());

            removed_template = lobjQBConfiguration.GetLabelConfigSettings("removetemplate");

            if (removed_template == "true")
            {
                // Keeps a nearby item selected in the source list: removing index 2 from [A, B, C]
                // leaves [A, B] with index 1 (B) selected, while removing index 0 keeps index 0
                // selected.
                int selectedIndex = from.SelectedIndex;
                to.Items.Add(from.SelectedItem);
                from.Items.Remove(from.SelectedItem);
                if (from.Items.Count > 0)
                {
                    if (selectedIndex == 0)
                    {
                        from.SelectedIndex = 0;
                    }
                    else
                    {
                        from.SelectedIndex = selectedIndex - 1;
                    }
                }
                // Selects the item just appended to the target list, which is always its last
                // entry.
                if (to.Items.Count > 0)
                {
                    to.SelectedIndex = to.Items.Count - 1;
                }
            }
        }
        private void btnadd_Click(object sender, EventArgs e)
        {
            if (LstTemplateavailable.Items.Count > 0)
                moveItems(LstTemplateavailable, LstTemplateSelected);
        }
        private void btnaddall_Click(object sender, EventArgs e)
        {
            if (LstTemplateavailable.Items.Count > 0)
                moveAllItems(LstTemplateavailable, LstTemplateSelected);
        }
        /// <summary>
        /// Moves every item from one list box to the other and selects the first item of the
        /// target; any exception is swallowed, so a failure part way leaves the items split between
        /// the two lists.
        /// </summary>
        private void moveAllItems(ListBox from, ListBox to)
        {
            try
            {
                txtFolder.Text = string.Empty;
                // Each pass takes the current last item of the source, so the order is reversed:
                // moving [A, B, C] appends C, B, A to the target.
                for (int i = from.Items.Count - 1; i >= 0; i--)
                {
                    to.Items.Add(from.Items[from.Items.Count - 1]);
                    from.Items.Remove(from.Items[from.Items.Count - 1]);
                }
                if (to.Items.Count > 0)
                {
                    to.SelectedIndex = 0;
                }
            }
            catch (Exception)
            { }
        }
        private void btnremove_Click(object sender, EventArgs e)
        {
            if (LstTemplateSelected.Items.Count > 0)
                moveItems(LstTemplateSelected, LstTemplateavailable);
        }
        /// <summary>
        /// Refills the available list with the names of the *.xml files in the template folder,
        /// without their directory, and selects the first one.
        /// </summary>
        private void addtemp()
        {
            LstTemplateavailable.Items.Clear();
            string xmlsetting = "";
            string groupOrderdate_path = lobjQBConfiguration.GetLabelConfigSettings("groupOrderdate");
            DirectoryInfo d = new DirectoryInfo(groupOrderdate_path);
            // This path is not passed through ExpandEnvironmentVariables, so a folder setting that
            // contains %variables% is used literally here.
            FileInfo[] Files = d.GetFiles("*.xml");
            string file_name = "";

            foreach (FileInfo file in Files)
            {
                file_name = file.Name;
                LstTemplateavailable.Items.Add(file_name);
            }

            // Collects, for each selected name that contains an underscore, the trimmed text
            // between its first and second underscore; for "Box_12_A.xml" that is "12".
            List<string> usedIndices = new List<string>();
            foreach (string item in LstTemplateSelected.Items)
            {
                if (item.Contains("_"))
                {
                    string[] itemParts = item.Split('_');
                    usedIndices.Add(itemParts[1].Trim());
                }

            }
            if (LstTemplateavailable.Items.Count > 0)
                LstTemplateavailable.SelectedIndex = 0;
        }
        /// <summary>
        /// Enables the editing controls, fills the macro combo from MacroLists.xml, and then builds
        /// the grid columns and the available list if a template folder has been configured.
        /// </summary>
        private void Frmbuildassemblysettings_Load(object sender, EventArgs e)
        {
            groupBox3.Enabled = true; txtFolder.Enabled = true; button2.Enabled = true; label1.Enabled = true;
            btnadd.Enabled = true; btnaddall.Enabled = true; btnremove.Enabled = true; btnremoveall.Enabled = true;
            string MacroXmlPath = string.Empty;
            MacroLists.Visible = true;
            // MacroXmlPath is set only when the Macros folder exists; otherwise it stays empty and
            // File.Exists on it is false, so the fallback branch runs.
            DirectoryInfo labelConnectorMacroPath = new DirectoryInfo(Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\"));
            if (labelConnectorMacroPath.Exists)
            {
                MacroXmlPath = Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml");
            }
            if (File.Exists(MacroXmlPath))
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml"));
                    XmlNodeList elemList = doc.GetElementsByTagName("MacroList");
                    MacroLists.Items.Clear();
                    if (elemList.Count > 0)
                    {
                        // The placeholder is always entry 0. Selecting it fires
                        // MacroLists_SelectedIndexChanged, and since no XML element has that name
                        // the handler takes its create-mode branch.
                        MacroLists.Items.Add("-- Select Macro --");
                        MacroLists.SelectedIndex = 0;
                        foreach (XmlElement element in elemList)
                        {
                            foreach (XmlElement subElement in element.ChildNodes)
                            {
                                // Every child of a MacroList element is a macro, and the element's
                                // own tag name is the macro's name.
                                MacroLists.Items.Add(subElement.Name);
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    MacroLists.Items.Clear();
                    MacroLists.Items.Add("-- Select Macro --");
                    MacroLists.SelectedIndex = 0;
                }
            }
            else
            {
                MacroLists.Items.Clear();
                MacroLists.Items.Add("-- Select Macro --");
                MacroLists.SelectedIndex = 0;
            }

            // The grid columns and the template list depend on the folder setting, so both are
            // skipped when it is empty.
            if (lobjQBConfiguration.GetLabelConfigSettings("groupOrderdate") != "")
            {
                Init();
                addtemp();
            }
            else
            {
                MessageBox.Show("Please save the template path in general settings.", "Label Connector");
            }
                                  
        }
        /// <summary>
        /// Rebuilds the two grid columns. Other methods read them both by the names "Templates" and
        /// "Qty" and by index 0 and 1, so this order must be kept.
        /// </summary>
        public void Init()
        {
            this.DGqtychange.Columns.Clear();

            this.DGqtychange.Columns.Add("Templates", "XML Templates");
            this.DGqtychange.Columns["Templates"].Width = 420;

            this.DGqtychange.Columns.Add("Qty", "QTY For Print");
            this.DGqtychange.Columns["Qty"].Width = 190;

        }
        /// <summary>
        /// Adds the selected templates to the grid and then empties the selected list.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            gridshow();
            LstTemplateSelected.Items.Clear();
        }
        /// <summary>
        /// Appends a grid row with quantity "1" for each selected template that is not already in
        /// the grid, copying each template into the TemplateImageslist folder on the way. Any
        /// exception, such as a failed copy, ends the loop silently and keeps the rows added so
        /// far.
        /// </summary>
        public void gridshow()
        {
            try
            {
                int jj = 0;
                bool isDuplicate = false;

                if (DGqtychange.Rows != null && DGqtychange.Rows.Count > 0)
                {
                    // The grid keeps its new-row placeholder as the last row, so jj starts at that
                    // row's index. In an empty grid Rows.Count is 1 and jj is 0; Rows.Add inserts
                    // at 0, the new row moves to 1, and jj++ keeps it pointing at the placeholder.
                    jj = (Convert.ToInt32(DGqtychange.Rows.Count)) - 1;
                }

                foreach (var item in LstTemplateSelected.Items)
                {
                    string path = lobjQBConfiguration.GetLabelConfigSettings("groupOrderdate");

                    string imagesdirectory = Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "TemplateImageslist" + "\\");
                    string filePath = Environment.ExpandEnvironmentVariables(path + "\\" + item.ToString());
                    string sourceFilePath = path + "\\" + item.ToString();

                    // Copies the template under its own base name with an .xml extension,
                    // overwriting any earlier copy. The source path here is not expanded, unlike
                    // filePath.
                    File.Copy(sourceFilePath, System.IO.Path.Combine(imagesdirectory, System.IO.Path.GetFileNameWithoutExtension(item.ToString())) + ".xml", true);

                    string selectedFile = printlabel.GetselectedtemplateOnApps(filePath.ToString());
                    // A template whose lookup returns an empty string is skipped without a row and
                    // without a message.
                    if (selectedFile != "")
                    {
                        bool xmlactiveItemexists = false;
                        for (int nn = 0; nn <= jj; nn++)
                        {
                            string gridElement = (DGqtychange.Rows[nn].Cells["Templates"].Value != null) ? DGqtychange.Rows[nn].Cells["Templates"].Value.ToString() : "";

                            // Names are compared trimmed and without ".xml", because rows loaded
                            // from a saved macro show "Box" while the list holds "Box.xml". The
                            // placeholder row's null value becomes "" and never matches.
                            if (gridElement.Trim().Replace(".xml", "") == item.ToString().Trim().Replace(".xml", ""))
                            {
                                xmlactiveItemexists = true;
                                isDuplicate = true;
                            }
                        }
                        if (!xmlactiveItemexists)
                        {
                            DGqtychange.Rows.Add();
                            DGqtychange.Rows[jj].Cells["Templates"].ReadOnly = true;
                            DGqtychange.Rows[jj].Cells["Templates"].Value = item.ToString();
                            DGqtychange.Rows[jj].Cells["Qty"].Value = "1";
                            jj++;
                        }
                    }
                }

                // A single warning covers every duplicate in the batch; the templates that were
                // not duplicates are still added.
                if (isDuplicate)
                {
                    MessageBox.Show("You cannot add the template again that has already been added to the macro!", "Label Connector", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Creates a Macro\&lt;name&gt; subfolder under the template folder, copies each grid
        /// template into it and into TemplateImageslist, writes a PDF for each, and publishes the
        /// rows to frmPrintLabel. It refuses an empty name or an existing folder.
        /// </summary>
        public void savegrid()
        {
            ArrayList alSalesOrdersLinesaved = new ArrayList();
            string path = lobjQBConfiguration.GetLabelConfigSettings("groupOrderdate");
            String filepath = string.Empty;
            DirectoryInfo d = new DirectoryInfo(Environment.ExpandEnvironmentVariables(path + "\\"));

            string mcFi = Environment.ExpandEnvironmentVariables(path + "\\Macro\\" + txtFolder.Text);
            if (!System.IO.Directory.Exists(mcFi))
            {
                if ((txtFolder.Text != null) && (txtFolder.Text != ""))
                {
                    DirectoryInfo di = d.CreateSubdirectory("Macro\\" + txtFolder.Text);
                    string destFile = string.Empty;
                    string destFile1 = string.Empty;
                    string desfilepath = string.Empty;
                    string sourceFile = string.Empty;
                    string selectedFile = "";
                    lobjQBConfiguration.SaveLabelFilePathSettings("true", "removetemplate");
                    // The new-row placeholder has null cells and fails the null check below, so it
                    // is skipped.
                    foreach (DataGridViewRow dr in DGqtychange.Rows)
                    {
                        string removed_template = "";
                        lobjQBConfiguration.SaveLabelFilePathSettings("true", "removetemplate");
                        string selitem = string.Empty;
                        Movie movieone = new Movie();
                        if (dr.Cells[0].Value != null && dr.Cells[1].Value != null)
                        {
                            movieone.Template = (dr.Cells[0].Value.ToString());
                            // Convert.ToInt32 throws on an empty or non-numeric quantity, and
                            // there is no catch in this method.
                            movieone.QTY = Convert.ToInt32(dr.Cells[1].Value.ToString());

                            string gridelement = path + "\\" + movieone.Template;
                            desfilepath = Environment.ExpandEnvironmentVariables(path + "\\Macro\\" + di.Name.ToString());
                            destFile = Environment.ExpandEnvironmentVariables(path + "\\Macro\\" + di.Name.ToString() + "\\" + movieone.Template);

                            destFile1 = Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "TemplateImageslist" + "\\");

                            File.Copy(gridelement, System.IO.Path.Combine(desfilepath, System.IO.Path.GetFileNameWithoutExtension(movieone.Template)) + ".xml", true);

                            File.Copy(gridelement, System.IO.Path.Combine(destFile1, System.IO.Path.GetFileNameWithoutExtension(movieone.Template)) + ".xml", true);

                            selectedFile = printlabel.GetselectedtemplateOnApps(destFile.ToString());
                            clsTemplateLabelXmlwork lobjxmlcheck = new clsTemplateLabelXmlwork();
                            removed_template = lobjQBConfiguration.GetLabelConfigSettings("removetemplate");
                            // Only a value other than "false" lets the row through; the key was
                            // set to "true" just before the lookup above.
                            if (removed_template != "false")
                            {
                                string fileNameorginal = movieone.Template;
                                // Drops the last four characters, taking the name to end in
                                // ".xml": "Box.xml" becomes "Box".
                                string fileName = fileNameorginal.Remove(fileNameorginal.Length - 4);
                                String Pdf = CreateSpclReportPDF(fileName);
                                alSalesOrdersLinesaved.Add(movieone);
                                // Assigns the whole list to the static field again after each row,
                                // so frmPrintLabel sees every row saved so far.
                                ALLALIO.frmPrintLabel.alSalesOrdersLinesaved = alSalesOrdersLinesaved;
                            }
                        }
                    }
                if (alSalesOrdersLinesaved.Count != 0)
                {
                    MessageBox.Show("Selected Templates Has Been Saved");
                }
                else
                if (alSalesOrdersLinesaved.Count == 0)
                {
                    MessageBox.Show("Please Select The Templates");
                }
            }
            else
            {
                    MessageBox.Show("Please Give the Folder Name");
                }
        }
            else
            {
                MessageBox.Show("Folder Name Is Already Exixts");
            }
        }

        /// <summary>
        /// Writes an A4 PDF with zero margins and no content to ZPLFormat\&lt;name&gt;.pdf under
        /// the application folder, creating the folder if needed and overwriting any existing file.
        /// It returns the name it was given.
        /// </summary>
        public string CreateSpclReportPDF(string TemplateName)
        {
            String filepath = string.Empty;
            filepath = Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "ZPLFormat" + "\\" + TemplateName + ".pdf");

            if (!System.IO.Directory.Exists(Path.GetDirectoryName(filepath)))
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(filepath));

            iTextSharp.text.Document doc = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4, 0, 0, 0, 0);
            doc.SetMargins(0, 0, 0, 0);

            iTextSharp.text.pdf.PdfWriter wri = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, new FileStream(filepath, FileMode.Create));
            doc.Open();
            // Setting PageEmpty to false makes iTextSharp emit one blank page when the document
            // closes, even though nothing was added to it.
            wri.PageEmpty = false;
            doc.Close();

            return TemplateName;
        }
        /// <summary>
        /// Saves the grid as a new macro in MacroLists.xml, creating the file when it is missing,
        /// and then reloads the combo.
        /// </summary>
        public void button2_Click(object sender, EventArgs e)
        {
            string path = string.Empty;
            string macroName = txtFolder.Text;
            string resetqty = lobjQBConfiguration.GetLabelConfigSettings("groupOrderdate");
            if (macroName.Trim() == "")
            {
                MessageBox.Show("Please enter a name to save the macro!", "Label Connector", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
            // The template folder setting is only checked for being non-empty here; its value is
            // not used anywhere else in this handler.
            if (resetqty != "")
            {
                List<Macros> macroTemplates = new List<Macros>();
                foreach (DataGridViewRow dr in DGqtychange.Rows)
                {
                    Macros macrotemp = new Macros();
                    macrotemp.macroName = txtFolder.Text;
                    if (dr.Cells[0].Value != null && dr.Cells[0].Value.ToString() != "")
                    {
                        macrotemp.templateName = dr.Cells[0].Value.ToString();
                        // A missing, empty or "0" quantity becomes "1", while anything else, such
                        // as "00" or "5", is kept as typed.
                        macrotemp.quantity = (dr.Cells[1].Value != null) ? ((dr.Cells[1].Value.ToString() != "") ? ((dr.Cells[1].Value.ToString() != "0") ? (dr.Cells[1].Value.ToString()) : ("1")) : ("1")) : ("1");
                        macroTemplates.Add(macrotemp);
                    }
                }
                DirectoryInfo labelConnectorMacroPath = new DirectoryInfo(Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\"));
                // If the Macros folder is missing, path stays empty and the file-creation branch
                // runs. XmlTextWriter creates only the file, so that folder must already exist.
                if (labelConnectorMacroPath.Exists)
                {
                    path = Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml");
                }
                if (File.Exists(path))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml"));
                    if (macroTemplates.Count > 0)
                    {
                        string macroName1 = macroTemplates[0].macroName;
                        XmlDocument doc1 = new XmlDocument();
                        doc1.Load(Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml"));
                        // GetElementsByTagName matches any element anywhere in the file, so a name
                        // equal to an existing macro, or to "List", "TemplateName", "Quantity" or
                        // "MacroList", is reported as already existing.
                        XmlNodeList elemList = doc1.GetElementsByTagName(macroName1);
                        if (elemList.Count > 0)
                        {
                            MessageBox.Show("Macro Name already exist.. Please give another name to save Macros");
                            txtFolder.Text = "";
                            return;
                        }
                        // The macro name becomes an XML element name. txtFolder_TextChanged only
                        // lets through ASCII letters and digits starting with a letter, which
                        // keeps CreateElement from throwing.
                        XmlElement childElement = doc.CreateElement(macroName1);
                        foreach (Macros m in macroTemplates)
                        {
                            XmlElement listElement = doc.CreateElement("List");
                            XmlElement er = doc.CreateElement("TemplateName");
                            er.InnerText = m.templateName;
                            XmlElement pr = doc.CreateElement("Quantity");
                            pr.InnerText = m.quantity;
                            listElement.AppendChild(er);
                            listElement.AppendChild(pr);
                            childElement.AppendChild(listElement);

                        }
                        // The new macro goes last under the root, so it also appears last in the
                        // combo.
                        doc.DocumentElement.AppendChild(childElement);
                        doc.Save(Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml"));
                        MessageBox.Show("Selected Templates Has Been Saved");
                    }
                    else
                    {
                        MessageBox.Show("Please select build assembly templates and add to Macro");
                    }
                }
                else
                {
                    string fileName = Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml");
                    if (macroTemplates.Count > 0)
                    {
                        string macroName2 = macroTemplates[0].macroName;
                        // Builds a new file holding the MacroList root and this single macro, in
                        // the same layout the XmlDocument branch appends.
                        XmlTextWriter xmlWriter = new XmlTextWriter(fileName, Encoding.UTF8);

                        // Write the root element
                        xmlWriter.WriteStartElement("MacroList");

                        // Write a child element
                        xmlWriter.WriteStartElement(macroName2);
                        foreach (Macros f in macroTemplates)
                        {
                            xmlWriter.WriteStartElement("List");
                            xmlWriter.WriteElementString("TemplateName", f.templateName);
                            xmlWriter.WriteElementString("Quantity", f.quantity);
                            xmlWriter.WriteEndElement();



                        }
                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteEndElement();
                        xmlWriter.Flush();
                        xmlWriter.Close();
                        MessageBox.Show("Selected Templates Has Been Saved");
                    }
                    else
                    {
                        MessageBox.Show("Please select build assembly templates and add to Macro");
                        return;
                    }
                }
                // Runs after either successful branch; the duplicate-name and empty-grid paths
                // return before reaching it.
                XmlDocument doc2 = new XmlDocument();
                doc2.Load(Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml"));
                XmlNodeList elemList1 = doc2.GetElementsByTagName("MacroList");
                MacroLists.Items.Clear();
                MacroLists.Items.Add("-- Select Macro --");
                if (elemList1.Count > 0)
                {
                    foreach (XmlElement element in elemList1)
                    {
                        foreach (XmlElement subElement in element.ChildNodes)
                        {
                            MacroLists.Items.Add(subElement.Name);
                        }
                        // Clearing the items and then selecting index 0 fires the selection
                        // handler on the placeholder, which clears the grid and the name box.
                        MacroLists.SelectedIndex = 0;
                    }
                }
            }
            }
            
        }

        /// <summary>
        /// Switches the form between editing a saved macro and creating a new one, depending on
        /// whether the chosen entry names an element in MacroLists.xml. When the file is missing
        /// nothing changes.
        /// </summary>
        private void MacroLists_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                List<Macros> LabelTemplates = new List<Macros>();
                // If nothing is selected, ToString throws and the catch leaves the form as it was.
                string macroName = MacroLists.SelectedItem.ToString();
                string labelConnectorMacroPath = Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml");
                if (File.Exists(labelConnectorMacroPath))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml"));

                    XmlNodeList elemList = doc.GetElementsByTagName(macroName);
                    if (elemList.Count > 0)
                    {
                        label1.Visible = false;
                        txtFolder.Visible = false;
                        button2.Visible = false;
                        Update.Visible = true;
                        macroDelete.Visible = true;
                        LstTemplateSelected.Items.Clear();
                        foreach (XmlElement element in elemList)
                        {
                            // Rows are cleared and re-added from index 0, so i tracks the index
                            // each Rows.Add uses.
                            DGqtychange.Rows.Clear();
                            int i = 0;
                            foreach (XmlElement subElement in element.ChildNodes)
                            {
                                // Children are read by position, taking TemplateName first and
                                // Quantity second; an entry with either value empty is skipped.
                                if (subElement.ChildNodes[0].InnerText != null && subElement.ChildNodes[1].InnerText != null && subElement.ChildNodes[0].InnerText != "" &&
                                    subElement.ChildNodes[1].InnerText != "")
                                {
                                    DGqtychange.Rows.Add();
                                    DGqtychange.Rows[i].Cells["Templates"].ReadOnly = true;
                                    // Saved names carry ".xml" and are shown without it;
                                    // Update_Click adds it back.
                                    DGqtychange.Rows[i].Cells["Templates"].Value = (subElement.ChildNodes[0].InnerText.Replace(".xml", ""));
                                    DGqtychange.Rows[i].Cells["Qty"].Value = (subElement.ChildNodes[1].InnerText);
                                    i++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Create mode: shows the name box and Save button, hides Update and
                        // Delete, and empties the grid and the name.
                        button1.Visible = true;
                        label1.Visible = true;
                        txtFolder.Visible = true;
                        button2.Visible = true;
                        Update.Visible = false;
                        macroDelete.Visible = false;
                        btnadd.Enabled = true; btnaddall.Enabled = true; btnremove.Enabled = true; btnremoveall.Enabled = true;
                        DGqtychange.Rows.Clear();
                        txtFolder.Clear();
                    }
                }
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Replaces the selected macro with the current grid rows: it removes the macro's element,
        /// saves the file, rebuilds the element from the grid, appends it, and saves again.
        /// </summary>
        private void Update_Click(object sender, EventArgs e)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                string macroName = MacroLists.SelectedItem.ToString();
                doc.Load(Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml"));
                XmlNodeList elemList = doc.GetElementsByTagName(macroName);

                for (int i = 0; i < elemList.Count; i++)
                {
                    elemList[i].ParentNode.RemoveChild(elemList[i]);
                }
                // The removal is saved before the rebuild, so an exception between the two saves
                // leaves the file without this macro, and the catch shows nothing.
                doc.Save(Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml"));
                if (DGqtychange.Rows.Count > 0)
                {
                    List<Macros> macroTemplates = new List<Macros>();
                    foreach (DataGridViewRow dr in DGqtychange.Rows)
                    {
                        Macros macrotemp = new Macros();
                        if (dr.Cells[0].Value != null && dr.Cells[0].Value.ToString() != "")
                        {
                            macrotemp.templateName = dr.Cells[0].Value.ToString();
                            // Uses the same quantity rule as the Save handler: missing, empty or
                            // "0" becomes "1".
                            macrotemp.quantity = (dr.Cells[1].Value != null) ? ((dr.Cells[1].Value.ToString() != "") ? ((dr.Cells[1].Value.ToString() != "0") ? (dr.Cells[1].Value.ToString()) : ("1")) : ("1")) : ("1");
                            macroTemplates.Add(macrotemp);
                        }
                    }
                    XmlDocument doc1 = new XmlDocument();
                    doc1.Load(Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml"));
                    XmlElement childElement = doc1.CreateElement(macroName);
                    foreach (Macros m in macroTemplates)
                    {
                        XmlElement listElement = doc1.CreateElement("List");
                        XmlElement er = doc1.CreateElement("TemplateName");
                        // Puts back the ".xml" suffix that the loader strips; the check ignores
                        // case, so "Box.XML" is kept as it is.
                        if (m.templateName.ToLower().EndsWith(".xml")) {
                            er.InnerText = m.templateName;
                        }
                        else
                        {
                            er.InnerText = m.templateName + ".xml";
                        }
                        XmlElement pr = doc1.CreateElement("Quantity");
                        pr.InnerText = m.quantity;
                        listElement.AppendChild(er);
                        listElement.AppendChild(pr);
                        childElement.AppendChild(listElement);

                    }
                    // The rebuilt macro is appended at the end of the root, so after an update it
                    // moves to the end of the combo list.
                    doc1.DocumentElement.AppendChild(childElement);
                    doc1.Save(Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml"));
                    MessageBox.Show("Selected Templates Has Been Updated Successfully");
                    DGqtychange.Rows.Clear();
                    txtFolder.Clear();
                    // Returning to the placeholder switches the form back to create mode through
                    // the selection handler.
                    MacroLists.SelectedIndex = 0;

                }
            }
            catch (Exception ex)
            { }
        }

        private void LstTemplateSelected_SelectedIndexChanged(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Removes the selected macro's element from MacroLists.xml, saves the file, clears the
        /// grid and closes the form. There is no catch, so a null selection or a missing file
        /// throws.
        /// </summary>
        private void macroDelete_Click(object sender, EventArgs e)
        {
            XmlDocument doc = new XmlDocument();
            string macroName = MacroLists.SelectedItem.ToString();
            doc.Load(Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml"));
            XmlNodeList elemList = doc.GetElementsByTagName(macroName);

            for (int i = 0; i < elemList.Count; i++)
            {
                elemList[i].ParentNode.RemoveChild(elemList[i]);
            }
            doc.Save(Environment.ExpandEnvironmentVariables("%appdata%" + "\\" + "QuickBooks Label Connector" + "\\" + "Macros" + "\\" + "MacroLists.xml"));
            if (DGqtychange.Rows.Count > 0)
            {
                DGqtychange.Rows.Clear();
            }
            MessageBox.Show("Selected Templates Has Been Deleted Successfully");
            // Closing fires Frmbuildassemblysettings_FormClosed, which also closes the build
            // assembly main screen.
            this.Close();
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Validates the macro name as it is typed. A name starting with a digit, symbol or
        /// punctuation, or one containing any character outside ASCII letters and digits, is wiped
        /// entirely rather than trimmed.
        /// </summary>
        private void txtFolder_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;

            // Check if the text box is not empty
            if (!string.IsNullOrEmpty(textBox.Text))
            {
                // Check the first character of the text box
                char firstChar = textBox.Text[0];

                // Check if the first character is a digit, special character or punctuation
                if (char.IsDigit(firstChar) || char.IsSymbol(firstChar) || char.IsPunctuation(firstChar))
                {
                    // Setting Text re-enters this handler with empty text, which returns at the
                    // emptiness check.
                    textBox.Text = string.Empty;
                    MessageBox.Show("Macro names should not start with digits or special characters. Please create a macro name that starts with alphabets!", "Label Connector", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // Check if any character is not a letter or digit
                else if (System.Text.RegularExpressions.Regex.IsMatch(textBox.Text, "[^a-zA-Z0-9]"))
                {
                    // Spaces and non-ASCII letters match this pattern, for example "ab c" or
                    // "café", so the whole box is cleared.
                    textBox.Text = string.Empty;
                    MessageBox.Show("Macro names should not contain special characters. Please create a macro name with only letters and numbers!", "Label Connector", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // firstChar still holds the character read before any clearing above, and any
                // space would already have been caught by the pattern, which clears the box.
                if (char.IsLetter(firstChar))
                {
                        textBox.Text = textBox.Text.Replace(" ", "");
                }

            }
        }

        /// <summary>
        /// Attaches the digit filter to the grid's editing TextBox when a Qty cell enters edit
        /// mode.
        /// </summary>
        private void DGqtychange_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (DGqtychange.CurrentCell.ColumnIndex == DGqtychange.Columns["Qty"].Index)
            {
                if (e.Control is TextBox textBox)
                {
                    // The grid reuses one editing control, so removing the handler before adding
                    // it keeps it attached only once.
                    textBox.KeyPress -= DGqtychange_KeyPress;
                    textBox.KeyPress += DGqtychange_KeyPress;
                }
            }
        }

        /// <summary>
        /// Lets only digits and control keys such as Backspace into a quantity. It is also wired to
        /// the grid itself, where the edit-mode check keeps the zero rule to cells being edited.
        /// </summary>
        private void DGqtychange_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
                return; 
            }

            if (DGqtychange.CurrentCell != null && DGqtychange.IsCurrentCellInEditMode)
            {
                DataGridViewCell cell = DGqtychange.CurrentCell;

                // Blocks a leading zero: "0" typed into an empty cell is rejected, while "10" is
                // accepted.
                if (e.KeyChar == '0')
                {
                    if (string.IsNullOrEmpty(cell.EditedFormattedValue?.ToString()))
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the available templates, returns the combo to the placeholder (create mode), and
        /// empties both the grid and the selected list.
        /// </summary>
        private void btnLoadTemp_Click(object sender, EventArgs e)
        {
            addtemp();
            if (MacroLists.Items.Count > 0)
                MacroLists.SelectedIndex = 0;
            DGqtychange.Rows.Clear();
            LstTemplateSelected.Items.Clear();
        }

        /// <summary>
        /// Expects the build assembly main screen to be open; if it is not, the lookup returns null
        /// and Close throws.
        /// </summary>
        private void Frmbuildassemblysettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            frmBuildAssemblyMainScreen Bv = (frmBuildAssemblyMainScreen)Application.OpenForms["frmBuildAssemblyMainScreen"];
            Bv.Close();
        }
    }
}
