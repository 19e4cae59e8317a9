/*
 * Keeps label templates as XML files in %appdata%\QuickBooks Label Connector\TemplateImageslist,
 * one file per template, each with a QuickBooks root holding one template element. An instance
 * mostly carries string values: a constructor fills the header, text/barcode or image set of
 * properties, and that object is passed to the method that writes the matching part of the file.
 * AddUpdateTemplateHeader creates the file through CreateTemplateXml, or rewrites and renames an
 * existing one. AddTemplateDetails, AddTemplateImageDetails and AddTemplateLineDetails each load
 * the file by TemplateName, append one field element under the template and save it back, so the
 * header call must come first. Text, barcode and image fields are refused when their name repeats
 * one already in the file, compared lower-cased and trimmed; line fields get generated LineN names
 * instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using iTextSharp.text;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        private ArrayList arrPropertyfield = new ArrayList();
        public const int pointmultiplier = 96;
        private Dictionary<string, bool> openWith = new Dictionary<string, bool>();
        /// <summary>
        /// Maps upper-case colour names to iTextSharp colours; the dictionary uses the default
        /// ordinal comparer, so a lookup matches only the exact upper-case key.
        /// </summary>
        private Dictionary<string, BaseColor> colorMap = new Dictionary<string, BaseColor>()
        {
            { "WHITE", BaseColor.WHITE },
            { "LIGHT_GRAY" , BaseColor.LIGHT_GRAY },
            { "GRAY" , BaseColor.GRAY  },
            { "DARK_GRAY" , BaseColor.DARK_GRAY },
            { "BLACK" , BaseColor.BLACK},
            { "RED" , BaseColor.RED },
            { "PINK" , BaseColor.PINK},
            { "ORANGE" , BaseColor.ORANGE },
            { "YELLOW" , BaseColor.YELLOW  },
            { "GREEN" , BaseColor.GREEN},
            { "MAGENTA" , BaseColor.MAGENTA },
            { "CYAN" , BaseColor.CYAN  },
            { "BLUE" , BaseColor.BLUE  }
        };

        /// <summary>
        /// Leaves every property null; the methods below take their data from the object passed to
        /// them, not from this instance's properties, so an empty instance is enough to call them.
        /// </summary>
        public clsTemplateLabelXmlwork() { }
        /// <summary>
        /// Header values for AddUpdateTemplateHeader: cmbtemplatename names the file as it exists
        /// now, templatename the name it should carry afterwards; for a new template the file is
        /// created under cmbtemplatename.
        /// </summary>
        public clsTemplateLabelXmlwork(string cmbtemplatename, string templatename, string transactiontype, string width, string height)
        {
            cmbTemplateName = cmbtemplatename;
            TemplateName = templatename;
            TransactionType = transactiontype;
            Width = width;
            Height = height;
        }
        /// <summary>
        /// This properties values are used to call textfield(Add and update the field)
        /// </summary>
        public clsTemplateLabelXmlwork(string templatename, string fieldId, string cmbfieldtype, string txtfieldname, string txtdatasource,
            string txtdatasourcetext, string txttestdata, string cmbbarcodetype, string txtwordwrap, string txtlinebreak, string txtorientation, string txtimgwidth,
            string txtimgheight, string txtimgnewwidth, string txtxposition, string txtyposition, string txtfontsize, string txtdelimiter, string txtxoriginalposition,
            string txtyoriginalposition, string txtbarcodestring, string txtbarcharvisible, string txtDataCharView, string txtDataCharAlign, string txtfontbold,
            string txttextAlign,string labelAlign,string fontType,string PrintQty, string trimText, string trimSelectVal, string trimText1, string fontcolor )
        {
            // Sets every property AddTemplateDetails reads for a "text" field, including FontType,
            // FontColor, OtherPrintQty and the three trim values; it calls ToString on each of
            // them, so text fields are built with this constructor.
            TemplateName = templatename;
            Id = fieldId;
            fieldtype = cmbfieldtype;
            fieldname = txtfieldname;
            datasource = txtdatasource;
            datasourcetext = txtdatasourcetext;
            testdata = txttestdata;
            barcodetype = cmbbarcodetype;
            wordwrap = txtwordwrap;
            linebreak = txtlinebreak;
            orientation = txtorientation;
            imgwidth = txtimgwidth;
            imgheight = txtimgheight;
            imgnewwidth = txtimgnewwidth;
            xposition = txtxposition;
            yposition = txtyposition;
            fontsize = txtfontsize;
            delimiter = txtdelimiter;
            xoriginalposition = txtxoriginalposition;
            yoriginalposition = txtyoriginalposition;
            barcodestring = txtbarcodestring;
            barcharvisible = txtbarcharvisible;
            DataCharView = txtDataCharView;
            DataCharAlign = txtDataCharAlign;
            fontbold = txtfontbold;
            textAlign = txttextAlign;
            LabelAlign = labelAlign;
            FontType = fontType;
            OtherPrintQty = PrintQty;
            trimTextValue = trimText;
            trimSelection = trimSelectVal;
            trimTextValue1 = trimText1;
            FontColor = fontcolor;
        }

        /// <summary>
        /// Same as the longer constructor minus font type, colour, print quantity and trim values,
        /// leaving those null; a barcode field written by AddTemplateDetails reads none of them.
        /// </summary>
        public clsTemplateLabelXmlwork(string templatename, string fieldId, string cmbfieldtype, string txtfieldname, string txtdatasource,
          string txtdatasourcetext, string txttestdata, string cmbbarcodetype, string txtwordwrap, string txtlinebreak, string txtorientation, string txtimgwidth,
          string txtimgheight, string txtimgnewwidth, string txtxposition, string txtyposition, string txtfontsize, string txtdelimiter, string txtxoriginalposition,
          string txtyoriginalposition, string txtbarcodestring, string txtbarcharvisible, string txtDataCharView, string txtDataCharAlign, string txtfontbold,
          string txttextAlign, string labelAlign)
        {
            TemplateName = templatename;
            Id = fieldId;
            fieldtype = cmbfieldtype;
            fieldname = txtfieldname;
            datasource = txtdatasource;
            datasourcetext = txtdatasourcetext;
            testdata = txttestdata;
            barcodetype = cmbbarcodetype;
            wordwrap = txtwordwrap;
            linebreak = txtlinebreak;
            orientation = txtorientation;
            imgwidth = txtimgwidth;
            imgheight = txtimgheight;
            imgnewwidth = txtimgnewwidth;
            xposition = txtxposition;
            yposition = txtyposition;
            fontsize = txtfontsize;
            delimiter = txtdelimiter;
            xoriginalposition = txtxoriginalposition;
            yoriginalposition = txtyoriginalposition;
            barcodestring = txtbarcodestring;
            barcharvisible = txtbarcharvisible;
            DataCharView = txtDataCharView;
            DataCharAlign = txtDataCharAlign;
            fontbold = txtfontbold;
            textAlign = txttextAlign;
            LabelAlign = labelAlign;
        }
        /// <summary>
        /// This properties values are used to call Image field(Add and update the field)
        /// </summary>
        public clsTemplateLabelXmlwork(string templatename, string fieldId, string imgfield, string imagename,
            string imgpath, string resizeimgagepath, string aspatio,
            string txtorientation, string txtimgwidth, string txtimgheight, string txtxposition,
            string txtyposition, string txtxoriginalposition, string txtyoriginalposition, string image, string txtdatasource,
            string txtdatasourcetext, string useRadioFixedImage, string useRadioVariableImage, string useRadioDynamicImage)
        {
            // Image field values for AddTemplateImageDetails, which also reads aspectratio,
            // datasource, datasourcetext and the three Use* flags set only here.
            TemplateName = templatename;
            Id = fieldId;
            fieldtype = imgfield;
            fieldname = imagename;
            originimgpath = imgpath;
            resizeimgpath = resizeimgagepath;
            aspectratio = aspatio;
            orientation = txtorientation;
            imgwidth = txtimgwidth;
            imgheight = txtimgheight;
            xposition = txtxposition;
            yposition = txtyposition;
            xoriginalposition = txtxoriginalposition;
            yoriginalposition = txtyoriginalposition;
            imagestring = image;
            datasource = txtdatasource;
            datasourcetext = txtdatasourcetext;
            UseFixedImage = useRadioFixedImage;
            UseVariableImage = useRadioVariableImage;
            UseDynamicImage = useRadioDynamicImage;
        }

        /// <summary>
        /// Sets exactly the image values AddTemplateLineDetails reads; aspectratio, datasource and
        /// the Use* flags stay null, so AddTemplateImageDetails cannot take an object built this
        /// way.
        /// </summary>
        public clsTemplateLabelXmlwork(string templatename, string fieldId, string imgfield, string imagename,
            string imgpath, string resizeimgagepath,
            string txtorientation, string txtimgwidth, string txtimgheight, string txtxposition,
            string txtyposition, string txtxoriginalposition, string txtyoriginalposition, string image)
        {
            TemplateName = templatename;
            Id = fieldId;
            fieldtype = imgfield;
            fieldname = imagename;
            originimgpath = imgpath;
            resizeimgpath = resizeimgagepath;
            orientation = txtorientation;
            imgwidth = txtimgwidth;
            imgheight = txtimgheight;
            xposition = txtxposition;
            yposition = txtyposition;
            xoriginalposition = txtxoriginalposition;
            yoriginalposition = txtyoriginalposition;
            imagestring = image;
        }

        /// <summary>
        /// Used to build the file path in every field method and written into the templatename
        /// attribute by the header methods.
        /// </summary>
        public string TemplateName { get; set; }
        /// <summary>
        /// Read only by AddUpdateTemplateHeader, as the file name to load and to move from.
        /// </summary>
        public string cmbTemplateName { get; set; }
        public string TransactionType { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
        /// <summary>
        /// Not written by the field methods; each new field element gets its Id from AutoIncrement
        /// instead.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Compared lower-cased and trimmed against "text" and "barcode" to choose which elements
        /// are written; the value is stored as passed.
        /// </summary>
        public string fieldtype { get; set; }
        public string gridfieldname { get; set; }
        /// <summary>
        /// Key for the duplicate-name check; AddTemplateLineDetails ignores it and stores a
        /// generated LineN name.
        /// </summary>
        public string fieldname { get; set; }
        public string datasource { get; set; }
        public string datasourcetext { get; set; }
        public string testdata { get; set; }
        public string barcodetype { get; set; }
        /// <summary>
        /// An empty string is stored as "0".
        /// </summary>
        public string wordwrap { get; set; }
        public string linebreak { get; set; }
        public string delimiter { get; set; }
        public string orientation { get; set; }
        /// <summary>
        /// Positions and sizes are kept as strings and written to the XML as given, with no parsing
        /// or range check.
        /// </summary>
        public string xposition { get; set; }
        public string yposition { get; set; }
        public string imgwidth { get; set; }
        public string imgheight { get; set; }
        public string imgnewwidth { get; set; }
        public string dmheight { get; set; }
        public string dmwidth { get; set; }
        public string fontsize { get; set; }
        public string imgpath { get; set; }
        public string resizeimgpath { get; set; }
        /// <summary>
        /// Written into the imgpath element by the image and line methods.
        /// </summary>
        public string originimgpath { get; set; }
        /// <summary>
        /// Stored next to the current position when a field is added; nothing here recomputes it.
        /// </summary>
        public string xoriginalposition { get; set; }
        public string yoriginalposition { get; set; }
        public string barcodestring { get; set; }
        public string barcharvisible { get; set; }
        public string DataCharView { get; set; }
        public string DataCharAlign { get; set; }
        public string fontbold { get; set; }
        public string textAlign { get; set; }
        public string imagestring { get; set; }
        public string aspectratio { get; set; }
        public string UseFixedImage { get; set; }
        public string UseVariableImage { get; set; }
        public string UseDynamicImage { get; set; }
        public string LabelAlign { get; set; }
        public string FontType { get; set; }
        public string FontColor { get; set; }
        public string OtherPrintQty { get; set; }
        public string trimTextValue { get; set; }
        public string trimTextValue1 { get; set; }
        public string trimSelection { get; set; }
        /// <summary>
        /// Static, so one value is shared by every instance.
        /// </summary>
        public static string SetValuesForTransTypetest { get; set; }
        private QBConfiguration lobjQBConfiguration = new QBConfiguration();
        #region "Create Template"
        /// <summary>
        /// Writes a file holding only the header: QuickBooks root, a template element with a
        /// templatename attribute, and transtype, width and height children; XmlTextWriter opened
        /// on a path replaces any file already there.
        /// </summary>
        public void CreateTemplateXml(clsTemplateLabelXmlwork pobjTemplatexml, string pstrtemplatefilepath)
        {
            XmlTextWriter objXmlTextWriter = new XmlTextWriter(pstrtemplatefilepath, System.Text.Encoding.UTF8);
            // Passing true makes the XML declaration say standalone="yes".
            objXmlTextWriter.WriteStartDocument(true);
            // Indentation only affects layout; the other methods read the file with
            // XmlDocument.Load either way.
            objXmlTextWriter.Formatting = Formatting.Indented;
            objXmlTextWriter.Indentation = 2;
            objXmlTextWriter.WriteStartElement("QuickBooks");
            objXmlTextWriter.WriteStartElement("template");
            objXmlTextWriter.WriteAttributeString("templatename", pobjTemplatexml.TemplateName);
            //User Transtype
            objXmlTextWriter.WriteElementString("transtype", @pobjTemplatexml.TransactionType);
            // The @ before pobjTemplatexml is C#'s verbatim-identifier prefix and does not change
            // the value.
            objXmlTextWriter.WriteElementString("width", @pobjTemplatexml.Width);
            objXmlTextWriter.WriteElementString("height", @pobjTemplatexml.Height);
            // Closes template, then QuickBooks, in reverse order of opening.
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteEndElement();
            // Flush pushes buffered text to the file before Close releases it.
            objXmlTextWriter.Flush();
            objXmlTextWriter.Close();

        }

        /// <summary>
        /// Create a new template
        /// </summary>
        public bool AddUpdateTemplateHeader(clsTemplateLabelXmlwork pobjTemplatexml)
        {
            // Becomes true only when the load, update, save and rename, or the creation of a new
            // file, finish without any exception.
            bool blnresult = false;
            // Creates the template folder on first use so both Load and CreateTemplateXml have a
            // directory; CreateDirectory also builds missing parent folders.
            if (!Directory.Exists(System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\TemplateImageslist")))
            {
                Directory.CreateDirectory(System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\TemplateImageslist"));
            }
            // Path uses cmbTemplateName, the name the file has before this call.
            string strtemplatexml = System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\TemplateImageslist\\" + @pobjTemplatexml.cmbTemplateName + ".xml");
            //XmlDocument
            XmlDocument doc = new XmlDocument();
            // Every exception in here, including I/O errors from Load, Save and Move, becomes a
            // false result with no detail for the caller.
            try
            {
                if (File.Exists(strtemplatexml))
                {
                    //Load
                    doc.Load(strtemplatexml);
                    //XmlNode
                    XmlNodeList nodelist = doc.GetElementsByTagName("template");
                    // Walks each template element; CreateTemplateXml writes exactly one, so the
                    // loop normally runs once.
                    for (int i = 0; i < nodelist.Count; i++)
                    {
                        XmlAttributeCollection attrcoll = nodelist[i].Attributes;
                        // attrcoll[i] takes the attribute at the loop index; for the single
                        // template element i is 0, and its first attribute is templatename.
                        attrcoll[i].InnerText = pobjTemplatexml.TemplateName;
                        // The indexer returns the first child element with that name; transtype,
                        // width and height are the children CreateTemplateXml writes.
                        nodelist[i]["transtype"].InnerText = pobjTemplatexml.TransactionType;
                        nodelist[i]["width"].InnerText = pobjTemplatexml.Width;
                        nodelist[i]["height"].InnerText = pobjTemplatexml.Height;
                    }
                    // Saved under the old name first, then renamed. Example: cmbTemplateName
                    // "Shelf" and TemplateName "Shelf2" leave Shelf2.xml whose templatename
                    // attribute reads Shelf2.
                    doc.Save(strtemplatexml);
                    string oldpath = System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\TemplateImageslist\\" + @pobjTemplatexml.cmbTemplateName + ".xml");
                    string newpath = System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\TemplateImageslist\\" + @pobjTemplatexml.TemplateName + ".xml");
                    // File.Move throws IOException when a file with the new name already exists;
                    // the catch then returns false, while the header change saved above stays in
                    // the old file.
                    File.Move(oldpath, newpath);
                }
                else
                {
                    // The new file is named after cmbTemplateName but its attribute holds
                    // TemplateName; the field methods open the file by TemplateName, so they find
                    // it only when the two names match.
                    CreateTemplateXml(pobjTemplatexml, strtemplatexml);
                }
                blnresult = true;
            }
            catch (Exception ex)
            {
                blnresult = false;
            }
            return blnresult;
        }
        #endregion

        #region "Add Template Header Details"
        /// <summary>
        /// This method is used to add the field details in xml
        /// </summary>
        public bool AddTemplateDetails(clsTemplateLabelXmlwork pobjTemplatexml, string pstrbarcodecategory, string pstrtranstype)
        {
            // Stays false when no template element is found or the field name is already taken.
            bool blnresult = false;
            // Path from TemplateName, so the file must already exist under that name from
            // AddUpdateTemplateHeader.
            string strtemplatexml = System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\TemplateImageslist\\" + @pobjTemplatexml.TemplateName.ToString() + ".xml");
            bool bolexist = false;
            XmlDocument doc = new XmlDocument();
            // Only XmlException is caught below; a missing file makes Load throw an I/O exception
            // that reaches the caller.
            try
            {
                //Load
                doc.Load(strtemplatexml);
                //Selecting single template
                XmlElement element = (XmlElement)doc.SelectSingleNode("/QuickBooks/template[@templatename]");
                // Picks the first template element that has a templatename attribute; when there
                // is none, nothing is appended and false is returned after the save.
                if (element != null)
                {
                    // The .//field path from the document node matches field elements at any
                    // depth, so the check covers every field in the file, whatever its type.
                    XmlNodeList singleForm = doc.SelectNodes(".//field");
                    foreach (XmlNode ele in singleForm)
                    {
                        // Names compare lower-cased and trimmed: an existing " Label " blocks a
                        // new "label", and the loop stops at the first match.
                        if (ele != null && ele["fieldname"].InnerText.ToString().ToLower().Trim() == (pobjTemplatexml.fieldname.ToString().ToLower().Trim()))
                        {
                            bolexist = true;
                            blnresult = false;
                            break;
                        }
                    }
                    if (!bolexist)
                    {
                        XmlElement field = doc.CreateElement("field");
                        XmlElement fieldId = doc.CreateElement("Id");
                        // The Id comes from AutoIncrement, not from the passed object's Id
                        // property.
                        fieldId.InnerText = AutoIncrement();
                        field.AppendChild(fieldId);

                        XmlElement fieldtype = doc.CreateElement("fieldtype");
                        fieldtype.InnerText = pobjTemplatexml.fieldtype.ToString();
                        field.AppendChild(fieldtype);

                        XmlElement fieldname = doc.CreateElement("fieldname");
                        fieldname.InnerText = pobjTemplatexml.fieldname.ToString();
                        field.AppendChild(fieldname);

                        XmlElement datasource = doc.CreateElement("datasource");
                        datasource.InnerText = pobjTemplatexml.datasource.ToString();
                        field.AppendChild(datasource);

                        XmlElement datasourcetext = doc.CreateElement("datasourcetext");
                        datasourcetext.InnerText = pobjTemplatexml.datasourcetext.ToString();
                        field.AppendChild(datasourcetext);

                        XmlElement testdata = doc.CreateElement("testdata");
                        testdata.InnerText = pobjTemplatexml.testdata.ToString();
                        field.AppendChild(testdata);

                        //textalign is used to append in text field
                        if (pobjTemplatexml.fieldtype.ToString().ToLower().Trim() == "text")
                        {
                            // Text-only settings start here. An empty delimiter assigns null to
                            // InnerText in this branch, where the barcode branch writes an empty
                            // string.
                            XmlElement delimiter = doc.CreateElement("delimiter");
                            delimiter.InnerText = pobjTemplatexml.delimiter != "" ? pobjTemplatexml.delimiter.ToString() : null;
                            field.AppendChild(delimiter);

                            XmlElement fontbold = doc.CreateElement("fontbold");
                            fontbold.InnerText = pobjTemplatexml.fontbold.ToString();
                            field.AppendChild(fontbold);

                            XmlElement textAlign = doc.CreateElement("textalign");
                            textAlign.InnerText = pobjTemplatexml.textAlign.ToString();
                            field.AppendChild(textAlign);

                            XmlElement LabelAlign = doc.CreateElement("LabelAlign");
                            LabelAlign.InnerText = pobjTemplatexml.LabelAlign.ToString();
                            field.AppendChild(LabelAlign);

                            XmlElement FontType = doc.CreateElement("FontType");
                            FontType.InnerText = pobjTemplatexml.FontType.ToString();
                            field.AppendChild(FontType);

                            XmlElement FontColor = doc.CreateElement("FontColor");
                            FontColor.InnerText = pobjTemplatexml.FontColor.ToString();
                            field.AppendChild(FontColor);

                            XmlElement OtherPrintQty = doc.CreateElement("OtherPrintQty");
                            OtherPrintQty.InnerText = pobjTemplatexml.OtherPrintQty.ToString();
                            field.AppendChild(OtherPrintQty);

                            XmlElement TrimTextValue = doc.CreateElement("TrimTextValue");
                            TrimTextValue.InnerText = pobjTemplatexml.trimTextValue.ToString();
                            field.AppendChild(TrimTextValue);

                            XmlElement TrimSelection = doc.CreateElement("TrimSelection");
                            TrimSelection.InnerText = pobjTemplatexml.trimSelection.ToString();
                            field.AppendChild(TrimSelection);

                            XmlElement TrimTextValue1 = doc.CreateElement("TrimTextValue1");
                            TrimTextValue1.InnerText = pobjTemplatexml.trimTextValue1.ToString();
                            field.AppendChild(TrimTextValue1);

                        }
                        // This if/else is separate from the text check above, so its else runs for
                        // every non-barcode type, text included: text fields also receive wordwrap
                        // and, where it applies, linebreak.
                        if (pobjTemplatexml.fieldtype.ToString().ToLower().Trim() == "barcode")
                        {
                            // Barcode fields get LabelAlign, the barcode type, delimiter and the
                            // three character-display settings, but none of the font, colour,
                            // quantity or trim elements.
                            XmlElement LabelAlign = doc.CreateElement("LabelAlign");
                            LabelAlign.InnerText = pobjTemplatexml.LabelAlign.ToString();
                            field.AppendChild(LabelAlign);

                            XmlElement barcodetype = doc.CreateElement("barcodetype");
                            barcodetype.InnerText = pobjTemplatexml.barcodetype.ToString();
                            field.AppendChild(barcodetype);

                            XmlElement delimiter = doc.CreateElement("delimiter");
                            delimiter.InnerText = pobjTemplatexml.delimiter != "" ? pobjTemplatexml.delimiter.ToString() : "";
                            field.AppendChild(delimiter);

                            XmlElement barcharvisible = doc.CreateElement("barcharvisible");
                            barcharvisible.InnerText = pobjTemplatexml.barcharvisible.ToString();
                            field.AppendChild(barcharvisible);

                            XmlElement DataCharView = doc.CreateElement("DataCharView");
                            DataCharView.InnerText = pobjTemplatexml.DataCharView.ToString();
                            field.AppendChild(DataCharView);

                            XmlElement DataCharAlign = doc.CreateElement("DataCharAlign");
                            DataCharAlign.InnerText = pobjTemplatexml.DataCharAlign.ToString();
                            field.AppendChild(DataCharAlign);

                        }
                        else
                        {
                            // An empty wordwrap is stored as "0".
                            XmlElement wordwrap = doc.CreateElement("wordwrap");
                            wordwrap.InnerText = pobjTemplatexml.wordwrap != "" ? pobjTemplatexml.wordwrap.ToString() : "0";
                            field.AppendChild(wordwrap);

                            // linebreak is written only when the transaction type is exactly "item
                            // list" (this comparison keeps case) and the data source, lower-cased
                            // and trimmed, is "description"; otherwise the field has no linebreak
                            // element.
                            if (pstrtranstype == "item list" && pobjTemplatexml.datasource.ToLower().Trim() == "description")
                            {
                                XmlElement linebreak = doc.CreateElement("linebreak");
                                // A blank or whitespace-only linebreak is replaced by null rather
                                // than stored as whitespace.
                                linebreak.InnerText = !string.IsNullOrWhiteSpace(pobjTemplatexml.linebreak) ? pobjTemplatexml.linebreak.ToString() : null;
                                field.AppendChild(linebreak);
                            }
                            
                        }                        

                        // From here every field type gets orientation (empty becomes "0"), current
                        // and original positions, and font size.
                        XmlElement orientation = doc.CreateElement("orientation");
                        orientation.InnerText = pobjTemplatexml.orientation != "" ? pobjTemplatexml.orientation.ToString() : "0";
                        field.AppendChild(orientation);

                        XmlElement xposition = doc.CreateElement("xposition");
                        xposition.InnerText = pobjTemplatexml.xposition.ToString();
                        field.AppendChild(xposition);

                        XmlElement yposition = doc.CreateElement("yposition");
                        yposition.InnerText = pobjTemplatexml.yposition.ToString();
                        field.AppendChild(yposition);


                        XmlElement xoldposition = doc.CreateElement("xoriginalposition");
                        xoldposition.InnerText = pobjTemplatexml.xoriginalposition.ToString();
                        field.AppendChild(xoldposition);

                        XmlElement yoldposition = doc.CreateElement("yoriginalposition");
                        yoldposition.InnerText = pobjTemplatexml.yoriginalposition.ToString();
                        field.AppendChild(yoldposition);

                        XmlElement fontsize = doc.CreateElement("fontsize");
                        fontsize.InnerText = pobjTemplatexml.fontsize.ToString();
                        field.AppendChild(fontsize);

                        // Image size elements go only to barcode fields in this method; text
                        // fields carry no imgwidth, imgheight or imgnewwidth.
                        if (pobjTemplatexml.fieldtype.ToString().ToLower().Trim() == "barcode")
                        {
                            XmlElement imgwidth = doc.CreateElement("imgwidth");
                            imgwidth.InnerText = pobjTemplatexml.imgwidth.ToString();
                            field.AppendChild(imgwidth);

                            XmlElement imgheight = doc.CreateElement("imgheight");
                            imgheight.InnerText = pobjTemplatexml.imgheight.ToString();
                            field.AppendChild(imgheight);

                            XmlElement imgnewwidth = doc.CreateElement("imgnewwidth");
                            imgnewwidth.InnerText = pobjTemplatexml.imgnewwidth.ToString();
                            field.AppendChild(imgnewwidth);
                        }

                        // barcodestring is written for every field type.
                        XmlElement barcodestring = doc.CreateElement("barcodestring");
                        barcodestring.InnerText = pobjTemplatexml.barcodestring.ToString();
                        field.AppendChild(barcodestring);

                        // Append the field to the template
                        element.AppendChild(field);

                        blnresult = true;
                    }
                }
            }
            catch (XmlException ex)
            {
                // Returning here skips the save, so a parse failure leaves the file untouched.
                blnresult = false;
                return blnresult;
            }
            // Save runs after a duplicate name too, rewriting the file with nothing added. A caught
            // XmlException returns before it.
            doc.Save(strtemplatexml);
            return blnresult;
        }

        /// <summary>
        /// This method is used to add the image details in xml
        /// </summary>
        public bool AddTemplateImageDetails(clsTemplateLabelXmlwork pobjTemplatexml)
        {
            bool blnresult = false;
            // Same file rule as AddTemplateDetails: built from TemplateName and loaded, never
            // created.
            string strtemplatexml = System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\TemplateImageslist\\" + @pobjTemplatexml.TemplateName.ToString() + ".xml");
            bool bolexist = false;
            XmlDocument doc = new XmlDocument();
            try
            {
                //Load
                doc.Load(strtemplatexml);
                //Selecting single template
                XmlElement element = (XmlElement)doc.SelectSingleNode("/QuickBooks/template[@templatename]");
                // Without a template element carrying templatename, no image field is added and
                // false is returned after the save.
                if (element != null)
                {
                    XmlNodeList singleForm = doc.SelectNodes(".//field");
                    // Image names share the duplicate check with text and barcode fields, so an
                    // image cannot reuse the name of any field already in the file.
                    foreach (XmlNode ele in singleForm)
                    {
                        if (ele != null && ele["fieldname"].InnerText.ToString().ToLower().Trim() == (pobjTemplatexml.fieldname.ToString().ToLower().Trim()))
                        {
                            bolexist = true;
                            blnresult = false;
                            break;
                        }
                    }
                    if (!bolexist)
                    {
                        XmlElement field = doc.CreateElement("field");
                        XmlElement fieldId = doc.CreateElement("Id");
                        fieldId.InnerText = AutoIncrement();
                        field.AppendChild(fieldId);

                        XmlElement fieldtype = doc.CreateElement("fieldtype");
                        fieldtype.InnerText = pobjTemplatexml.fieldtype.ToString();
                        field.AppendChild(fieldtype);

                        XmlElement fieldname = doc.CreateElement("fieldname");
                        fieldname.InnerText = pobjTemplatexml.fieldname.ToString();
                        field.AppendChild(fieldname);

                        // The imgpath element takes the value of originimgpath; the imgpath
                        // property is not read here.
                        XmlElement imgpath = doc.CreateElement("imgpath");
                        imgpath.InnerText = pobjTemplatexml.originimgpath.ToString();
                        field.AppendChild(imgpath);

                        XmlElement resizeimgpath = doc.CreateElement("resizeimgpath");
                        resizeimgpath.InnerText = pobjTemplatexml.resizeimgpath.ToString();
                        field.AppendChild(resizeimgpath);

                        // aspectratio and the three Use* flags are set only by the 20-argument
                        // image constructor; ToString on the null they have otherwise throws
                        // NullReferenceException, which the XmlException catch does not handle.
                        XmlElement aspectratio = doc.CreateElement("aspectratio");
                        aspectratio.InnerText = pobjTemplatexml.aspectratio.ToString();
                        field.AppendChild(aspectratio);

                        XmlElement orientation = doc.CreateElement("orientation");
                        // An empty orientation is stored as "0", as in the other field methods.
                        orientation.InnerText = pobjTemplatexml.orientation != "" ? pobjTemplatexml.orientation.ToString() : "0";
                        field.AppendChild(orientation);

                        XmlElement xposition = doc.CreateElement("xposition");
                        xposition.InnerText = pobjTemplatexml.xposition.ToString();
                        field.AppendChild(xposition);

                        XmlElement yposition = doc.CreateElement("yposition");
                        yposition.InnerText = pobjTemplatexml.yposition.ToString();
                        field.AppendChild(yposition);


                        XmlElement xoldposition = doc.CreateElement("xoriginalposition");
                        xoldposition.InnerText = pobjTemplatexml.xoriginalposition.ToString();
                        field.AppendChild(xoldposition);

                        XmlElement yoldposition = doc.CreateElement("yoriginalposition");
                        yoldposition.InnerText = pobjTemplatexml.yoriginalposition.ToString();
                        field.AppendChild(yoldposition);

                        // The image data is stored as the text it arrives in, with no decoding or
                        // check.
                        XmlElement image = doc.CreateElement("imagestring");
                        image.InnerText = pobjTemplatexml.imagestring.ToString();
                        field.AppendChild(image);

                        XmlElement imgwidth = doc.CreateElement("imgwidth");
                        imgwidth.InnerText = pobjTemplatexml.imgwidth.ToString();
                        field.AppendChild(imgwidth);


                        XmlElement imgheight = doc.CreateElement("imgheight");
                        imgheight.InnerText = pobjTemplatexml.imgheight.ToString();
                        field.AppendChild(imgheight);

                        XmlElement datasource = doc.CreateElement("datasource");
                        datasource.InnerText = pobjTemplatexml.datasource.ToString();
                        field.AppendChild(datasource);
                       
                        XmlElement datasourcetext = doc.CreateElement("datasourcetext");
                        datasourcetext.InnerText = pobjTemplatexml.datasourcetext.ToString();
                        field.AppendChild(datasourcetext);

                        // The three flags are stored side by side exactly as passed; this method
                        // does not check that only one of them is set.
                        XmlElement UseFixedImagePath = doc.CreateElement("UseFixedImage");
                        UseFixedImagePath.InnerText = pobjTemplatexml.UseFixedImage.ToString();
                        field.AppendChild(UseFixedImagePath);

                        XmlElement UseVariableImagePath = doc.CreateElement("UseVariableImage");
                        UseVariableImagePath.InnerText = pobjTemplatexml.UseVariableImage.ToString();
                        field.AppendChild(UseVariableImagePath);

                        XmlElement UseDynamicImagePath = doc.CreateElement("UseDynamicImage");
                        UseDynamicImagePath.InnerText = pobjTemplatexml.UseDynamicImage.ToString();
                        field.AppendChild(UseDynamicImagePath);

                        // Append the field to the template
                        element.AppendChild(field);

                        blnresult = true;
                    }
                }
            }
            catch (XmlException ex)
            {
                // Returning here skips the save, so a parse failure leaves the file as it was.
                blnresult = false;
                return blnresult;
            }
            // Saved after a duplicate as well, like AddTemplateDetails.
            doc.Save(strtemplatexml);
            return blnresult;
        }

        #region "Add Line Details"
        /// <summary>
        /// This method is used to auto generate the line fieldname .
        /// </summary>
        public string AutoGenerateLineFieldName(string Fieldname)
        {
            // Collects the characters after the prefix; starts empty so a short input leaves
            // nothing to parse.
            string fieldname = "";
            string resultFieldName = "";
            string strfieldname = Fieldname;

            char[] charArray = strfieldname.ToCharArray();
            // Starts at index 4 to skip the four-letter prefix, "line" or "Line"; everything after
            // it must be digits.
            for (int i = 4; i < charArray.Length; i++)
            {
                fieldname += charArray[i].ToString();
            }
            // Example: "line3" leaves "3", giving 4 and "Line4". Input of four characters or fewer
            // leaves an empty string, and Convert.ToInt32 throws FormatException for that or for
            // any non-digit remainder.
            int lineNumber = Convert.ToInt32(fieldname) + 1;
            // The result always starts with capital "Line", even though AddTemplateLineDetails
            // passes the lower-cased name.
            resultFieldName = "Line" + lineNumber.ToString();
            return resultFieldName;
        }
        #endregion

        public bool AddTemplateLineDetails(clsTemplateLabelXmlwork pobjTemplatexml)
        {
            // Set to true once the line field is appended; stays false when no template element is
            // found.
            bool blnresult = false;
            string resfieldname = string.Empty;
            // Path from TemplateName; the file must already exist, as for the other field methods.
            string strtemplatexml = System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\TemplateImageslist\\" + @pobjTemplatexml.TemplateName.ToString() + ".xml");
            bool boolResult = false;
            XmlDocument doc = new XmlDocument();
            try
            {
                //Load
                doc.Load(strtemplatexml);
                //Selecting single template
                XmlElement element = (XmlElement)doc.SelectSingleNode("/QuickBooks/template[@templatename]");
                // Without a template element carrying templatename, no line is added and the file
                // is saved unchanged.
                if (element != null)
                {
                    XmlNodeList singleForm = doc.SelectNodes(".//field");

                    #region
                    // The first candidate is "Line" plus the number of fields already in the file,
                    // of any type: with three fields it is Line3.
                    int count = singleForm.Count;
                    resfieldname = "Line" + count.ToString();
                    // One pass in document order: on each match the candidate moves to the next
                    // number, and later fields are compared with the new candidate. Example:
                    // fields Line3, Logo, Line4 give Line3, then Line4, ending at Line5.
                    foreach (XmlNode ele in singleForm)
                    {
                        if (ele != null && ele["fieldname"].InnerText.ToString().ToLower().Trim() == (resfieldname.ToLower().Trim()))
                        {
                            // Gets the lower-cased name and returns the next number with capital
                            // L; a FormatException from it is not an XmlException, so it reaches
                            // the caller.
                            resfieldname = AutoGenerateLineFieldName(ele["fieldname"].InnerText.ToString().ToLower().Trim());
                        }
                    }
                    #endregion
                    if (!boolResult)
                    {
                        // A line field stores geometry and image data like an image field but no
                        // data source, aspect ratio or Use* flags, so the 14-argument constructor
                        // supplies everything read here.
                        XmlElement field = doc.CreateElement("field");
                        XmlElement fieldId = doc.CreateElement("Id");
                        fieldId.InnerText = AutoIncrement();
                        field.AppendChild(fieldId);

                        XmlElement fieldtype = doc.CreateElement("fieldtype");
                        fieldtype.InnerText = pobjTemplatexml.fieldtype.ToString();
                        field.AppendChild(fieldtype);

                        XmlElement fieldname = doc.CreateElement("fieldname");
                        // The generated name is stored; the fieldname on the passed object is not
                        // used.
                        fieldname.InnerText = resfieldname.ToString();
                        field.AppendChild(fieldname);

                        XmlElement imgpath = doc.CreateElement("imgpath");
                        imgpath.InnerText = pobjTemplatexml.originimgpath.ToString();
                        field.AppendChild(imgpath);

                        XmlElement resizeimgpath = doc.CreateElement("resizeimgpath");
                        resizeimgpath.InnerText = pobjTemplatexml.resizeimgpath.ToString();
                        field.AppendChild(resizeimgpath);

                        XmlElement orientation = doc.CreateElement("orientation");
                        // An empty orientation is stored as "0".
                        orientation.InnerText = pobjTemplatexml.orientation != "" ? pobjTemplatexml.orientation.ToString() : "0";
                        field.AppendChild(orientation);

                        XmlElement xposition = doc.CreateElement("xposition");
                        xposition.InnerText = pobjTemplatexml.xposition.ToString();
                        field.AppendChild(xposition);

                        XmlElement yposition = doc.CreateElement("yposition");
                        yposition.InnerText = pobjTemplatexml.yposition.ToString();
                        field.AppendChild(yposition);

                        XmlElement xoldposition = doc.CreateElement("xoriginalposition");
                        xoldposition.InnerText = pobjTemplatexml.xoriginalposition.ToString();
                        field.AppendChild(xoldposition);

                        XmlElement yoldposition = doc.CreateElement("yoriginalposition");
                        yoldposition.InnerText = pobjTemplatexml.yoriginalposition.ToString();
                        field.AppendChild(yoldposition);

                        XmlElement image = doc.CreateElement("imagestring");
                        // imagestring is read with ToString, so the passed object must have it
                        // set, even for a line.
                        image.InnerText = pobjTemplatexml.imagestring.ToString();
                        field.AppendChild(image);

                        XmlElement imgwidth = doc.CreateElement("imgwidth");
                        imgwidth.InnerText = pobjTemplatexml.imgwidth.ToString();
                        field.AppendChild(imgwidth);

                        XmlElement imgheight = doc.CreateElement("imgheight");
                        imgheight.InnerText = pobjTemplatexml.imgheight.ToString();
                        field.AppendChild(imgheight);

                        // Append the field to the template
                        element.AppendChild(field);

                        blnresult = true;
                    }
                }
            }
            catch (XmlException ex)
            {
                // Returning here skips the save, leaving the file as it was.
                blnresult = false;
                return blnresult;
            }
            // Saved whenever no XmlException occurred, including when no template element was
            // found and nothing was added.
            doc.Save(strtemplatexml);
            return blnresult;
        }
        #endregion
    }

}
