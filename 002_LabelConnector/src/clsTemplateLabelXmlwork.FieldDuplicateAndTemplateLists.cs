/*
 * Copies a field inside a saved label template, reads header values and import formats from
 * template XML files, lists the PDF templates, and collects custom field names from QuickBooks or
 * from a CSV header. Template files live under the roaming app-data folder and are keyed by
 * template name. Each method loads its own copy of a file; no document is shared in memory.
 * DuplicateTemplateDetails builds each copy with a fresh Id from AutoIncrement and a "name(n)"
 * from CreateFieldName. CreateFieldName reads the file as last saved, through generateFieldName,
 * so it sees only fields already written to disk. The two QuickBooks queries send the same
 * DataExtDefQueryRq request through QBXMLRP2 and differ only in which assignments they keep and
 * how they report a failed connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace LabelConnector
{
    /// <summary>
    /// The Xml work done by processing in BLL
    /// </summary>
    public partial class clsTemplateLabelXmlwork
    {



        #region Method


        /// <summary>
        /// Duplicate Template Details
        /// </summary>
        /// <param name="pstrtranstype"></param>
        /// <param name="pstrgridfieldname"></param>
        /// <param name="pobjTemplatexml"></param>
        /// <returns></returns>
        public bool DuplicateTemplateDetails(clsTemplateLabelXmlwork pobjTemplatexml, string pstrgridfieldname, string pstrbarcodecategory, string pstrtranstype)
        {
            // Stays false unless at least one field matches the given Id; it is returned after the
            // save.
            bool isSuccessful = false;
            // TemplateName picks the file. For a template called Shelf this reads and later writes
            // TemplateImageslist\Shelf.xml under the roaming app-data folder.
            string apppath = System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\TemplateImageslist\\" + pobjTemplatexml.TemplateName.ToString() + ".xml");
            XmlDocument LabelDocument = new XmlDocument();

            try
            {
                // Only XmlException is caught below, so a missing file or folder throws straight
                // to the caller.
                LabelDocument.Load(apppath);
                // Takes the first template element under the QuickBooks root that has a
                // templatename attribute, whatever its value. Copies are appended to it. If there
                // is none, nothing is added, but the file is still saved and false is returned.
                XmlElement pobjxmSupUom = (XmlElement)LabelDocument.SelectSingleNode("/QuickBooks/template[@templatename]");
                if (pobjxmSupUom != null)
                {

                    // ".//field" from the document node matches field elements anywhere in the
                    // file, not only under the template element found above.
                    XmlNodeList xntNodeList = LabelDocument.SelectNodes(".//field");
                    foreach (XmlNode pobjxntSupUnitMeas in xntNodeList)
                    {
                        // Ids are compared lowercased and trimmed on both sides. Every matching
                        // field gets its own copy, so two fields sharing an Id yield two copies. A
                        // field with no Id child makes the indexer return null and the comparison
                        // throw.
                        if (pobjxntSupUnitMeas != null && pobjxntSupUnitMeas["Id"].InnerText.ToString().ToLower().Trim() == pobjTemplatexml.Id.ToString().ToLower().Trim())
                        {
                            // Image copies carry paths, aspect ratio, placement, the image string
                            // and its size. They carry no data source, font or barcode data.
                            if (pobjTemplatexml.fieldtype.ToString().ToLower().Trim() == "image")
                            {
                                XmlElement pobjlisitem = LabelDocument.CreateElement("field");

                                XmlElement ID = LabelDocument.CreateElement("Id");
                                // A fresh Id keeps the copy apart from its source, so a later
                                // lookup by the old Id still finds only the original field.
                                ID.InnerText = clsTemplateLabelXmlwork.AutoIncrement();
                                pobjlisitem.AppendChild(ID);

                                XmlElement pobjstrsuptypedesc = LabelDocument.CreateElement("fieldtype");
                                pobjstrsuptypedesc.InnerText = pobjTemplatexml.fieldtype.ToString();
                                pobjlisitem.AppendChild(pobjstrsuptypedesc);

                                XmlElement pobjstrsupunit = LabelDocument.CreateElement("fieldname");
                                // The new name is checked against the saved file, not against
                                // LabelDocument. A copy appended earlier in this same call is
                                // therefore not seen, and two copies made together can get the
                                // same name.
                                pobjstrsupunit.InnerText = CreateFieldName(pobjTemplatexml.fieldname.ToString(), pobjTemplatexml.TemplateName.ToString());
                                pobjlisitem.AppendChild(pobjstrsupunit);

                                XmlElement pobjstrimgpath = LabelDocument.CreateElement("imgpath");
                                pobjstrimgpath.InnerText = pobjTemplatexml.originimgpath.ToString();
                                pobjlisitem.AppendChild(pobjstrimgpath);

                                XmlElement pobjstrresizeimgpath = LabelDocument.CreateElement("resizeimgpath");
                                pobjstrresizeimgpath.InnerText = pobjTemplatexml.resizeimgpath.ToString();
                                pobjlisitem.AppendChild(pobjstrresizeimgpath);

                                XmlElement pobjstraspectratio = LabelDocument.CreateElement("aspectratio");
                                pobjstraspectratio.InnerText = pobjTemplatexml.aspectratio.ToString();
                                pobjlisitem.AppendChild(pobjstraspectratio);

                                XmlElement pobjstrorientation = LabelDocument.CreateElement("orientation");
                                // An empty orientation is stored as "0", and any other text is
                                // copied unchanged.
                                pobjstrorientation.InnerText = pobjTemplatexml.orientation != string.Empty ? pobjTemplatexml.orientation.ToString() : "0";
                                pobjlisitem.AppendChild(pobjstrorientation);

                                XmlElement pobjstrxposition = LabelDocument.CreateElement("xposition");
                                pobjstrxposition.InnerText = pobjTemplatexml.xposition.ToString();
                                pobjlisitem.AppendChild(pobjstrxposition);

                                XmlElement pobjstryposition = LabelDocument.CreateElement("yposition");
                                pobjstryposition.InnerText = pobjTemplatexml.yposition.ToString();
                                pobjlisitem.AppendChild(pobjstryposition);

                                XmlElement pobjstrxoriginalposition = LabelDocument.CreateElement("xoriginalposition");
                                // The text is parsed as a double and rounded to the nearest whole
                                // number (ties go to even), then 15 is subtracted. For example
                                // "120.6" becomes 121 and then 106. Non-numeric text throws a
                                // FormatException, which this method does not catch.
                                pobjstrxoriginalposition.InnerText = (Convert.ToInt32(Convert.ToDouble(pobjTemplatexml.xoriginalposition)) - 15).ToString();
                                pobjlisitem.AppendChild(pobjstrxoriginalposition);

                                XmlElement pobjstryoriginalposition = LabelDocument.CreateElement("yoriginalposition");
                                // The same rounding applies, with 13 taken off: "40.4" becomes 40
                                // and then 27.
                                pobjstryoriginalposition.InnerText = (Convert.ToInt32(Convert.ToDouble(pobjTemplatexml.yoriginalposition)) - 13).ToString();
                                pobjlisitem.AppendChild(pobjstryoriginalposition);

                                XmlElement pobjstrimagestring = LabelDocument.CreateElement("imagestring");
                                pobjstrimagestring.InnerText = pobjTemplatexml.imagestring.ToString();
                                pobjlisitem.AppendChild(pobjstrimagestring);

                                XmlElement pobstimgwidth = LabelDocument.CreateElement("imgwidth");
                                pobstimgwidth.InnerText = pobjTemplatexml.imgwidth.ToString();
                                pobjlisitem.AppendChild(pobstimgwidth);

                                XmlElement pobstimgheight = LabelDocument.CreateElement("imgheight");
                                pobstimgheight.InnerText = pobjTemplatexml.imgheight.ToString();
                                pobjlisitem.AppendChild(pobstimgheight);

                                // The copy is appended to the template element from the start,
                                // even when the source field sat somewhere else in the file.
                                pobjxmSupUom.AppendChild(pobjlisitem);

                            }
                            else if (pobjTemplatexml.fieldtype.ToString().ToLower().Trim() == "line")
                            {
                                // A line copy writes the same elements as an image copy except
                                // aspectratio, and it uses the same -15 and -13 position offsets.
                                XmlElement pobjlisitem = LabelDocument.CreateElement("field");

                                XmlElement ID = LabelDocument.CreateElement("Id");
                                ID.InnerText = clsTemplateLabelXmlwork.AutoIncrement();
                                pobjlisitem.AppendChild(ID);

                                XmlElement pobjstrsuptypedesc = LabelDocument.CreateElement("fieldtype");
                                pobjstrsuptypedesc.InnerText = pobjTemplatexml.fieldtype.ToString();
                                pobjlisitem.AppendChild(pobjstrsuptypedesc);

                                XmlElement pobjstrsupunit = LabelDocument.CreateElement("fieldname");
                                pobjstrsupunit.InnerText = CreateFieldName(pobjTemplatexml.fieldname.ToString(), pobjTemplatexml.TemplateName.ToString());
                                pobjlisitem.AppendChild(pobjstrsupunit);

                                XmlElement pobjstrimgpath = LabelDocument.CreateElement("imgpath");
                                pobjstrimgpath.InnerText = pobjTemplatexml.originimgpath.ToString();
                                pobjlisitem.AppendChild(pobjstrimgpath);

                                XmlElement pobjstrresizeimgpath = LabelDocument.CreateElement("resizeimgpath");
                                pobjstrresizeimgpath.InnerText = pobjTemplatexml.resizeimgpath.ToString();
                                pobjlisitem.AppendChild(pobjstrresizeimgpath);

                                XmlElement pobjstrorientation = LabelDocument.CreateElement("orientation");
                                pobjstrorientation.InnerText = pobjTemplatexml.orientation != string.Empty ? pobjTemplatexml.orientation.ToString() : "0";
                                pobjlisitem.AppendChild(pobjstrorientation);

                                XmlElement pobjstrxposition = LabelDocument.CreateElement("xposition");
                                pobjstrxposition.InnerText = pobjTemplatexml.xposition.ToString();
                                pobjlisitem.AppendChild(pobjstrxposition);

                                XmlElement pobjstryposition = LabelDocument.CreateElement("yposition");
                                pobjstryposition.InnerText = pobjTemplatexml.yposition.ToString();
                                pobjlisitem.AppendChild(pobjstryposition);

                                XmlElement pobjstrxoriginalposition = LabelDocument.CreateElement("xoriginalposition");
                                pobjstrxoriginalposition.InnerText = (Convert.ToInt32(Convert.ToDouble(pobjTemplatexml.xoriginalposition)) - 15).ToString();
                                pobjlisitem.AppendChild(pobjstrxoriginalposition);

                                XmlElement pobjstryoriginalposition = LabelDocument.CreateElement("yoriginalposition");
                                pobjstryoriginalposition.InnerText = (Convert.ToInt32(Convert.ToDouble(pobjTemplatexml.yoriginalposition)) - 13).ToString();
                                pobjlisitem.AppendChild(pobjstryoriginalposition);

                                XmlElement pobjstrimagestring = LabelDocument.CreateElement("imagestring");
                                pobjstrimagestring.InnerText = pobjTemplatexml.imagestring.ToString();
                                pobjlisitem.AppendChild(pobjstrimagestring);

                                XmlElement pobstimgwidth = LabelDocument.CreateElement("imgwidth");
                                pobstimgwidth.InnerText = pobjTemplatexml.imgwidth.ToString();
                                pobjlisitem.AppendChild(pobstimgwidth);

                                XmlElement pobstimgheight = LabelDocument.CreateElement("imgheight");
                                pobstimgheight.InnerText = pobjTemplatexml.imgheight.ToString();
                                pobjlisitem.AppendChild(pobstimgheight);

                                pobjxmSupUom.AppendChild(pobjlisitem);
                            }
                            else
                            {
                                // All other types, text, barcode and any unrecognised value, get
                                // data source, test data, font size and barcode string. The blocks
                                // below add the type-specific elements.
                                XmlElement pobjlisitem = LabelDocument.CreateElement("field");

                                XmlElement ID = LabelDocument.CreateElement("Id");
                                ID.InnerText = clsTemplateLabelXmlwork.AutoIncrement();
                                pobjlisitem.AppendChild(ID);

                                XmlElement pobjstrsuptypedesc = LabelDocument.CreateElement("fieldtype");
                                pobjstrsuptypedesc.InnerText = pobjTemplatexml.fieldtype.ToString();
                                pobjlisitem.AppendChild(pobjstrsuptypedesc);

                                XmlElement pobjstrsupunit = LabelDocument.CreateElement("fieldname");
                                pobjstrsupunit.InnerText = CreateFieldName(pobjTemplatexml.fieldname.ToString(), pobjTemplatexml.TemplateName.ToString());
                                pobjlisitem.AppendChild(pobjstrsupunit);

                                XmlElement pobjstrdatasource = LabelDocument.CreateElement("datasource");
                                pobjstrdatasource.InnerText = pobjTemplatexml.datasource.ToString();
                                pobjlisitem.AppendChild(pobjstrdatasource);

                                XmlElement pobjstrdatasourcetext = LabelDocument.CreateElement("datasourcetext");
                                pobjstrdatasourcetext.InnerText = pobjTemplatexml.datasourcetext.ToString();
                                pobjlisitem.AppendChild(pobjstrdatasourcetext);

                                XmlElement pobjstrtestdata = LabelDocument.CreateElement("testdata");
                                pobjstrtestdata.InnerText = pobjTemplatexml.testdata.ToString();
                                pobjlisitem.AppendChild(pobjstrtestdata);

                                // The type test is case-insensitive and trimmed, like the branch
                                // tests above. A field is either text or barcode, so at most one
                                // of the two blocks that follow adds its elements.
                                if (pobjTemplatexml.fieldtype.ToString().ToLower().Trim() == "text")
                                {
                                    XmlElement pobjstrdelimiter = LabelDocument.CreateElement("delimiter");
                                    // In this block an empty delimiter is written as null, while
                                    // the barcode block writes string.Empty for the same case.
                                    pobjstrdelimiter.InnerText = pobjTemplatexml.delimiter != "" ? pobjTemplatexml.delimiter.ToString() : null;
                                    pobjlisitem.AppendChild(pobjstrdelimiter);

                                    XmlElement pobjstrfontbold = LabelDocument.CreateElement("fontbold");
                                    pobjstrfontbold.InnerText = pobjTemplatexml.fontbold.ToString();
                                    pobjlisitem.AppendChild(pobjstrfontbold);

                                    XmlElement pobjstrfonttype = LabelDocument.CreateElement("FontType");
                                    pobjstrfonttype.InnerText = pobjTemplatexml.FontType.ToString();
                                    pobjlisitem.AppendChild(pobjstrfonttype);

                                    XmlElement pobjstrfntcolor = LabelDocument.CreateElement("FontColor");
                                    // Only FontColor is checked for null here; a null in the other
                                    // font properties throws on ToString.
                                    pobjstrfntcolor.InnerText = pobjTemplatexml.FontColor != null ? pobjTemplatexml.FontColor.ToString() : null;
                                    pobjlisitem.AppendChild(pobjstrfntcolor);

                                    XmlElement pobjstrtextAlign = LabelDocument.CreateElement("textalign");
                                    pobjstrtextAlign.InnerText = pobjTemplatexml.textAlign.ToString();
                                    pobjlisitem.AppendChild(pobjstrtextAlign);
                                }

                                // The else below runs for every type that is not a barcode, text
                                // included, so those copies get a wordwrap element and barcodes
                                // never do.
                                if (pobjTemplatexml.fieldtype.ToString().ToLower().Trim() == "barcode")
                                {

                                    XmlElement pobjstrbarcodetype = LabelDocument.CreateElement("barcodetype");
                                    pobjstrbarcodetype.InnerText = pobjTemplatexml.barcodetype.ToString();
                                    pobjlisitem.AppendChild(pobjstrbarcodetype);

                                    XmlElement pobjstrdelimiter = LabelDocument.CreateElement("delimiter");
                                    // For barcodes an empty delimiter becomes string.Empty rather
                                    // than null.
                                    pobjstrdelimiter.InnerText = pobjTemplatexml.delimiter != "" ? pobjTemplatexml.delimiter.ToString() : string.Empty;
                                    pobjlisitem.AppendChild(pobjstrdelimiter);

                                    XmlElement pobjstrbarcharvisible = LabelDocument.CreateElement("barcharvisible");
                                    pobjstrbarcharvisible.InnerText = pobjTemplatexml.barcharvisible.ToString();
                                    pobjlisitem.AppendChild(pobjstrbarcharvisible);

                                    XmlElement pobjstrDataCharView = LabelDocument.CreateElement("DataCharView");
                                    pobjstrDataCharView.InnerText = pobjTemplatexml.DataCharView.ToString();
                                    pobjlisitem.AppendChild(pobjstrDataCharView);

                                    XmlElement pobjstrDataCharAlign = LabelDocument.CreateElement("DataCharAlign");
                                    pobjstrDataCharAlign.InnerText = pobjTemplatexml.DataCharAlign.ToString();
                                    pobjlisitem.AppendChild(pobjstrDataCharAlign);
                                }
                                else
                                {

                                    XmlElement pobjstrwordwrap = LabelDocument.CreateElement("wordwrap");
                                    // An empty wordwrap is stored as "0".
                                    pobjstrwordwrap.InnerText = pobjTemplatexml.wordwrap != string.Empty ? pobjTemplatexml.wordwrap.ToString() : "0";
                                    pobjlisitem.AppendChild(pobjstrwordwrap);

                                    // A linebreak element is written only when pstrtranstype is
                                    // exactly "item list" (case-sensitive and untrimmed) and the
                                    // data source is "description" (case-insensitive). Otherwise
                                    // the copy has no linebreak element at all.
                                    if (pstrtranstype == "item list" && pobjTemplatexml.datasource.ToLower().Trim() == "description")
                                    {
                                        XmlElement pobjstrlinebreak = LabelDocument.CreateElement("linebreak");
                                        // A null, empty or whitespace-only linebreak is written as
                                        // null.
                                        pobjstrlinebreak.InnerText = !string.IsNullOrWhiteSpace(pobjTemplatexml.linebreak) ? pobjTemplatexml.linebreak.ToString() : null;
                                        pobjlisitem.AppendChild(pobjstrlinebreak);
                                    }
                                }

                                XmlElement pobjstrsuporientation = LabelDocument.CreateElement("orientation");
                                // This uses the same empty-to-"0" rule as the image and line
                                // branches.
                                pobjstrsuporientation.InnerText = pobjTemplatexml.orientation != string.Empty ? pobjTemplatexml.orientation.ToString() : "0";
                                pobjlisitem.AppendChild(pobjstrsuporientation);

                                XmlElement pobjstrsupxposition = LabelDocument.CreateElement("xposition");
                                pobjstrsupxposition.InnerText = pobjTemplatexml.xposition.ToString();
                                pobjlisitem.AppendChild(pobjstrsupxposition);

                                XmlElement pobjstrsupyposition = LabelDocument.CreateElement("yposition");
                                pobjstrsupyposition.InnerText = pobjTemplatexml.yposition.ToString();
                                pobjlisitem.AppendChild(pobjstrsupyposition);

                                XmlElement pobjstrsupxoriginalposition = LabelDocument.CreateElement("xoriginalposition");
                                // Here the offsets are added instead of subtracted: "120.6"
                                // becomes 121 and then 136. These types are therefore shifted the
                                // opposite way from image and line copies.
                                pobjstrsupxoriginalposition.InnerText = (Convert.ToInt32(Convert.ToDouble(pobjTemplatexml.xoriginalposition)) + 15).ToString();
                                pobjlisitem.AppendChild(pobjstrsupxoriginalposition);

                                XmlElement pobjstrsupyoriginalposition = LabelDocument.CreateElement("yoriginalposition");
                                // For example "40.4" becomes 40, plus 13 gives 53.
                                pobjstrsupyoriginalposition.InnerText = (Convert.ToInt32(Convert.ToDouble(pobjTemplatexml.yoriginalposition)) + 13).ToString();
                                pobjlisitem.AppendChild(pobjstrsupyoriginalposition);

                                XmlElement pobjstrsupfontsize = LabelDocument.CreateElement("fontsize");
                                pobjstrsupfontsize.InnerText = pobjTemplatexml.fontsize.ToString();
                                pobjlisitem.AppendChild(pobjstrsupfontsize);

                                // Barcodes also get their image size and imgnewwidth. These land
                                // after fontsize, so the element order in the file follows these
                                // appends.
                                if (pobjTemplatexml.fieldtype.ToString().ToLower().Trim() == "barcode")
                                {
                                    XmlElement pobstimgwidth = LabelDocument.CreateElement("imgwidth");
                                    pobstimgwidth.InnerText = pobjTemplatexml.imgwidth.ToString();
                                    pobjlisitem.AppendChild(pobstimgwidth);

                                    XmlElement pobstimgheight = LabelDocument.CreateElement("imgheight");
                                    pobstimgheight.InnerText = pobjTemplatexml.imgheight.ToString();
                                    pobjlisitem.AppendChild(pobstimgheight);

                                    XmlElement pobstimgnewwidth = LabelDocument.CreateElement("imgnewwidth");
                                    pobstimgnewwidth.InnerText = pobjTemplatexml.imgnewwidth.ToString();
                                    pobjlisitem.AppendChild(pobstimgnewwidth);
                                }

                                // Every type in this branch gets barcodestring, not just barcodes.
                                XmlElement pobjstrbarcodestring = LabelDocument.CreateElement("barcodestring");
                                pobjstrbarcodestring.InnerText = pobjTemplatexml.barcodestring.ToString();
                                pobjlisitem.AppendChild(pobjstrbarcodestring);

                                pobjxmSupUom.AppendChild(pobjlisitem);
                            }
                            // Once any field matches, the result stays true for the rest of the
                            // loop.
                            isSuccessful = true;
                        }

                    }
                }

            }
            catch (XmlException pexception)
            {
                // An XmlException from the load or the XPath calls returns before the save,
                // leaving the file as it was.
                isSuccessful = false;
                return isSuccessful;
            }

            // The save sits outside the try, but a caught XmlException returns before it. Any
            // other exception leaves before it and the file on disk is not written. Examples are a
            // FormatException from a non-numeric position or a null property reaching ToString.
            LabelDocument.Save(apppath);
            return isSuccessful;
        }

        /// <summary>
        /// If field name same name update with different name
        /// </summary>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        public string CreateFieldName(string FieldName, string TemplateName)
        {
            // Counting starts at 0, so even the first copy is suffixed "(0)"; the bare name is
            // never returned.
            int i = 0;
            while (true)
            {
                // A true result means the probed name is taken, and a false result ends the
                // search. For example, with Price(0) and Price(1) present, "Price" yields
                // Price(2). Each probe reloads the file.
                if (!generateFieldName(FieldName + "(" + i + ")", TemplateName))
                    break;
                i++;
            }
            // The suffix is added to the full name passed in, so copying a field already named
            // Price(0) gives Price(0)(0).
            return FieldName + "(" + i + ")";
        }


        /// <summary>
        /// generate FieldName
        /// </summary>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        private bool generateFieldName(string FieldName, string TemplateName)
        {
            bool isSuccessful = false;
            // This uses the same path rule as DuplicateTemplateDetails, so both work on the same
            // file.
            string apppath = System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\TemplateImageslist\\" + TemplateName.ToString() + ".xml");
            XmlDocument LabelDocument = new XmlDocument();
            try
            {
                // The file is loaded fresh on every probe, so the answer reflects the last save
                // only.
                LabelDocument.Load(apppath);
                // With no template element carrying a templatename attribute, every name counts as
                // free.
                XmlElement pobjxmSupUom = (XmlElement)LabelDocument.SelectSingleNode("/QuickBooks/template[@templatename]");
                if (pobjxmSupUom != null)
                {
                    XmlNodeList xntNodeList = LabelDocument.SelectNodes(".//field");
                    // Every field element in the file is checked. A field without a fieldname
                    // child makes the indexer return null and the test throw; only XmlException is
                    // caught below.
                    foreach (XmlNode pobjxntSupUnitMeas in xntNodeList)
                    {
                        // update field and duplicate field checking
                        if (pobjxntSupUnitMeas != null && pobjxntSupUnitMeas["fieldname"].InnerText.ToString().ToLower().Trim() == FieldName.ToLower().Trim())
                        {
                            // Names are compared lowercased and trimmed, so "price(0)" clashes
                            // with "Price(0) ".
                            return true;
                        }
                    }
                    // No field carries this name, so CreateFieldName may use it.
                    return false;
                }
                return false;

            }
            catch (XmlException ex)
            {
                // Malformed XML is reported as a free name. A missing file throws a different
                // exception, which is not caught here.
                return false;
            }
        }

        /// <summary>
        /// The Auto Increment Purpose
        /// </summary>
        /// <returns></returns>
        public static string AutoIncrement()
        {
            // The result is day-month-year, a dash, then a new Guid as 32 hex digits, so every
            // call gives a different Id.
            string apppath = string.Empty;
            string tempDate = string.Empty;
            // The date part repeats for every call on the same day; uniqueness rests on the Guid
            // part.
            tempDate = DateTime.Today.ToString("dd-MM-yyyy");
            apppath = tempDate + "-" + Guid.NewGuid().ToString("N");
            return apppath;
        }

        /// <summary>
        /// Returns header values tagged 1 for transtype, 2 for width and 3 for height. The file is
        /// read from the folder named in the configuration, not from the app-data template folder.
        /// </summary>
        public List<QuickBooksField> GetTemplateHeaderInfos(string pstrTemplateName)
        {
            // The folder comes from the configuration setting keyed by the name of the
            // groupOrderdate enum member. Any environment variables in it are expanded on the next
            // lines.
            string temppath = lobjQBConfiguration.GetLabelConfigSettings(clsEnum.LabelConnectorConfig.groupOrderdate.ToString());
            List<QuickBooksField> list = new List<QuickBooksField>();
            String path = System.Environment.ExpandEnvironmentVariables(temppath + "\\" + pstrTemplateName + ".xml");
            // The reader streams the file and is disposed by the using block. A missing or
            // malformed file throws to the caller.
            using (XmlReader reader = XmlReader.Create(path))
            {
                while (reader.Read())
                {
                    XmlNodeType nType = reader.NodeType;

                    if (nType == XmlNodeType.Element)
                    {
                        // Element names are matched case-sensitively. Every occurrence is added in
                        // document order, so the list can hold repeats, or fewer than three
                        // entries when some element is absent.
                        if (reader.Name == "transtype")
                        {
                            // ReadString returns the element's text and moves the reader on, so
                            // <transtype>Invoice</transtype> adds (1, "Invoice").
                            list.Add(new QuickBooksField(1, reader.ReadString()));
                        }
                        else if (reader.Name == "width")
                        {
                            list.Add(new QuickBooksField(2, reader.ReadString()));
                        }
                        else if (reader.Name == "height")
                        {
                            list.Add(new QuickBooksField(3, reader.ReadString()));
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the same tags as GetTemplateHeaderInfos, but reads the template from the
        /// app-data TemplateImageslist folder.
        /// </summary>
        public List<QuickBooksField> GetTemplateHeaderInfo(string pstrTemplateName)
        {
            string temppath = lobjQBConfiguration.GetLabelConfigSettings(clsEnum.LabelConnectorConfig.groupOrderdate.ToString());
            List<QuickBooksField> list = new List<QuickBooksField>();
            // This is the same file location that DuplicateTemplateDetails writes to.
            String path = System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\TemplateImageslist\\" + pstrTemplateName + ".xml");
            using (XmlReader reader = XmlReader.Create(path))
            {
                while (reader.Read())
                {
                    XmlNodeType nType = reader.NodeType;

                    if (nType == XmlNodeType.Element)
                    {
                        // Names are matched case-sensitively here, unlike CheckImportXmlFormat.
                        if (reader.Name == "transtype")
                        {
                            list.Add(new QuickBooksField(1, reader.ReadString()));
                        }
                        else if (reader.Name == "width")
                        {
                            list.Add(new QuickBooksField(2, reader.ReadString()));
                        }
                        else if (reader.Name == "height")
                        {
                            list.Add(new QuickBooksField(3, reader.ReadString()));
                        }                     
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Tags are shifted by one against the header readers: 1 is a templatename attribute, 2
        /// transtype, 3 width and 4 height. Element names are compared lowercased and trimmed.
        /// </summary>
        public List<QuickBooksField> CheckImportXmlFormat(string pstrTemplateName)
        {
            List<QuickBooksField> list = new List<QuickBooksField>();
            String path = System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\TemplateImageslist\\" + pstrTemplateName + ".xml");
            using (XmlReader reader = XmlReader.Create(path))
            {
                while (reader.Read())
                {
                    XmlNodeType nType = reader.NodeType;

                    if (nType == XmlNodeType.Element)
                    {
                        // Any element carrying any attribute adds a tag-1 entry. When that element
                        // has no templatename attribute, GetAttribute returns null and the entry
                        // text is null. For example, <template templatename="Shelf"> adds (1,
                        // "Shelf").
                        if (reader.HasAttributes)
                        {
                            list.Add(new QuickBooksField(1, reader.GetAttribute("templatename")));
                        }
                        // This test is independent of the attribute check above, so a transtype
                        // element that has attributes adds both a tag-1 and a tag-2 entry.
                        if (reader.Name.ToLower().Trim() == "transtype")
                        {
                            list.Add(new QuickBooksField(2, reader.ReadString()));
                        }
                        else if (reader.Name.ToLower().Trim() == "width")
                        {
                            list.Add(new QuickBooksField(3, reader.ReadString()));
                        }
                        else if (reader.Name.ToLower().Trim() == "height")
                        {
                            list.Add(new QuickBooksField(4, reader.ReadString()));
                        }                    
                    }

                }
            }
            return list;
        }

        /// <summary>
        /// Returns true only when the root element's Name attribute is exactly "XtraReport",
        /// compared case-sensitively.
        /// </summary>
        public bool CheckSpecialReportImportXmlFormat(string pstrTemplateName)
        {
            XmlDocument doc = new XmlDocument();
            // There is no catch, so a missing or malformed file throws to the caller.
            doc.Load(System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\TemplateImageslist\" + pstrTemplateName + ".xml"));
            // The loaded document's markup is read again through a string reader so that the root
            // element can be reached with an XmlReader.
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(new System.IO.StringReader(doc.InnerXml.ToString())))
            {
                // MoveToContent skips the declaration, comments and whitespace and stops on the
                // root element, so the attribute is read from the root.
                reader.MoveToContent();
                // A missing attribute gives null, which leads to false.
                String name = reader.GetAttribute("Name");
                if (name == "XtraReport")
                {
                    return true;
                }
            }
            return false;
        }

        public List<QuickBooksField> GetTemplateNameList()
        {
            // Ids start at 0 so that the placeholder entry takes 0 and the templates follow from
            // 1.
            int tableid = 0;
            List<QuickBooksField> list = new List<QuickBooksField>();

            string dir = Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLFormat");

            // The folder is created on first use so that GetFiles below does not throw.
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }

            string templatepath = Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLFormat\");
            // Only .pdf files are listed, by name without extension and in the order the file
            // system returns them.
            var templatepdfname = Directory.GetFiles(templatepath, "*.pdf")
                         .Select(fileName => Path.GetFileNameWithoutExtension(fileName))
                         .ToArray();
            // The placeholder is always first. With A.pdf and B.pdf present the list is (0,
            // "---Select Template---"), (1, "A"), (2, "B").
            list.Add(new QuickBooksField(tableid++, "---Select Template---"));
            // With no PDFs the list holds only the placeholder.
            if (templatepdfname.Length != 0)
            {
                foreach (string templateName in templatepdfname)
                {
                    list.Add(new QuickBooksField(tableid++, templateName));
                }
            }
            return list;
        }




        /// <summary>
        /// The Data Ext Defintion Query again for Connection to Quickbooks
        /// </summary>
        /// <returns></returns>
        public List<QuickBooksField> GetItemCustomFieldsList()
        {
            // Custom field ids are numbered from 1 in the order they are accepted.
            int tableid = 1;
            List<QuickBooksField> list = new List<QuickBooksField>();
            // This starts as null so that the finally block can tell whether the processor was
            // ever created.
            Interop.QBXMLRP2.RequestProcessor2 sessionManager = null;

            XmlDocument pobjSup = new XmlDocument();
            System.Xml.XmlDeclaration xmldecl;
            // The declaration gives version 1.0 only, with no encoding or standalone attribute.
            xmldecl = pobjSup.CreateXmlDeclaration("1.0", null, null);
            pobjSup.AppendChild(xmldecl);

            //qbxml version
            XmlNode qbXML = pobjSup.CreateProcessingInstruction("qbxml", "version=\"13.0\"");
            pobjSup.AppendChild(qbXML);

            //node
            XmlElement pobjElement = pobjSup.CreateElement("QBXML");
            pobjSup.AppendChild(pobjElement);

            XmlElement pobjEle = pobjSup.CreateElement("QBXMLMsgsRq");
            pobjElement.AppendChild(pobjEle);
            // With stopOnError, QuickBooks stops processing at the first failing request.
            pobjEle.SetAttribute("onError", "stopOnError");

            XmlElement pobjList = pobjSup.CreateElement("DataExtDefQueryRq");
            pobjEle.AppendChild(pobjList);
            // The message holds one definition query, with request id 1.
            pobjList.SetAttribute("requestID", "1"); ;

            XmlElement pobjOwn = pobjSup.CreateElement("OwnerID");
            pobjOwn.InnerText = "0";
            pobjList.AppendChild(pobjOwn);



            //req
            string requestXML = pobjSup.OuterXml;
            // This stays null if any COM call fails, and the parse step relies on that.
            string responseXML = null;
            string fileName = null;
            try
            {
                sessionManager = new Interop.QBXMLRP2.RequestProcessor2();
                // The application is identified by the name "Label Connector".
                sessionManager.OpenConnection("", "Label Connector");
                // An empty file name asks for the company file that QuickBooks already has open.
                fileName = sessionManager.BeginSession("", Interop.QBXMLRP2.QBFileMode.qbFileOpenDoNotCare);
                // The response is a qbXML string containing DataExtDefRet entries.
                responseXML = sessionManager.ProcessRequest(fileName, requestXML);

            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                //catch error likely from qb not open or access error
            }
            finally
            {
                // The finally block runs on success and failure alike. EndSession runs only if
                // BeginSession returned, and CloseConnection runs whenever the processor exists.
                if (fileName != null) { sessionManager.EndSession(fileName); }
                if (sessionManager != null) { sessionManager.CloseConnection(); }
            }



            // When the COM call failed, responseXML is null and LoadXml throws. The catch below
            // then makes this method return null rather than an empty list.
            try
            {
                //append response xml
                XmlDocument doc1 = new XmlDocument();
                doc1.LoadXml(responseXML);

                // Each DataExtDefRet in the response describes one custom field definition.
                XmlNodeList reponsenode1 = doc1.GetElementsByTagName("DataExtDefRet");
                int i = 0;
                foreach (XmlElement Ret in reponsenode1)
                {
                    XmlNodeList nodelist = Ret.ChildNodes;
                    // When the DataExtName child is reached, all of its siblings are scanned for
                    // AssignToObject.
                    foreach (XmlNode node in nodelist)
                    {
                        if (node.Name.Equals("DataExtName"))
                        {
                            foreach (XmlElement childNode in nodelist)
                            {
                                if (childNode.Name.Equals("AssignToObject"))
                                {
                                    // The comparison is exact and case-sensitive; definitions for
                                    // other object types are ignored.
                                    if (childNode.InnerText == "Item" || childNode.InnerText == "Customer")
                                    {
                                        // Names starting with a digit are skipped. An empty name
                                        // makes IsNumber throw, and the outer catch then turns the
                                        // whole result into null.
                                        if (!char.IsNumber(node.InnerText, 0))
                                        {
                                            list.Add(new QuickBooksField(tableid++, node.InnerText));
                                            // The break ends the sibling scan, so a definition
                                            // assigned to both Item and Customer, such as Color,
                                            // is listed once as (1, "Color").
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    i++;
                }
            }
            catch (Exception ex)
            {
                // Any failure while parsing discards the whole list and returns null.
                return null;
            }

            return list;
        }

        /// <summary>
        /// Get the custom field names from the header line of the CSV file
        /// </summary>
        /// <returns></returns>
        public List<QuickBooksField> GetItemCustomFieldsFromCSV(string ExcelPath, List<QuickBooksField> lobjcustomfieldlist)
        {
            // Column ids are numbered from 1.
            int tableid = 1;
            List<QuickBooksField> list = new List<QuickBooksField>();
            // Environment variables in the path are expanded. The whole file is read but only the
            // first line is kept, and an empty file makes header[0] throw.
            var header = File.ReadAllLines(System.Environment.ExpandEnvironmentVariables(ExcelPath)).Take(1).ToList();
            // The header is a plain comma split with no quote handling or trimming:
            // "ItemFullName,Color,Size" gives three names.
            List<string> fields = header[0].Split(',').ToList();
            // loop fields with count
            // start from 1 because 0 = ItemFullName not needed.
            for (int i = 1; i < fields.Count; i++)
            {
                // Every header name, column 0 included, is compared exactly against the
                // ItemFieldName values passed in. The check does not depend on i, so it gives the
                // same answer on every pass, and a clash is found on the first pass before any
                // column is added.
                var columnnames = lobjcustomfieldlist.Where(x => fields.Contains(x.ItemFieldName)).Select(x => x.ItemFieldName).ToList();
                if (columnnames.Count > 0)
                {
                    var names = string.Join(",", columnnames);
                    // The warning lists every clashing name; for example, an existing custom field
                    // Size in the header above produces a message naming Size.
                    System.Windows.Forms.MessageBox.Show("The column name " + names + " already exists in Quickbooks custom field." + " Please rename the column name in CSV file", "Label Connector",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    list = null;
                    // On a clash the caller receives null, never a partial list.
                    return null;
                }

                // Without a clash, the header above gives (1, "Color") and (2, "Size"). A header
                // with a single column skips the loop and returns an empty list.
                list.Add(new QuickBooksField(tableid++, fields[i]));
            }
            return list;
        }


        /// <summary>
        /// The Data Ext Defintion Query again for Connection to Quickbooks
        /// </summary>
        /// <returns></returns>
        public List<QuickBooksField> GetItemCustomForInvoiceSetting()
        {
            // Builds and sends the same request as GetItemCustomFieldsList, but keeps only
            // definitions assigned to Item.
            int tableid = 1;
            List<QuickBooksField> list = new List<QuickBooksField>();
            Interop.QBXMLRP2.RequestProcessor2 sessionManager = null;

            XmlDocument pobjSup = new XmlDocument();
            System.Xml.XmlDeclaration xmldecl;
            xmldecl = pobjSup.CreateXmlDeclaration("1.0", null, null);
            pobjSup.AppendChild(xmldecl);

            //qbxml version
            XmlNode qbXML = pobjSup.CreateProcessingInstruction("qbxml", "version=\"13.0\"");
            pobjSup.AppendChild(qbXML);

            //node
            XmlElement pobjElement = pobjSup.CreateElement("QBXML");
            pobjSup.AppendChild(pobjElement);

            XmlElement pobjEle = pobjSup.CreateElement("QBXMLMsgsRq");
            pobjElement.AppendChild(pobjEle);
            pobjEle.SetAttribute("onError", "stopOnError");

            XmlElement pobjList = pobjSup.CreateElement("DataExtDefQueryRq");
            pobjEle.AppendChild(pobjList);
            pobjList.SetAttribute("requestID", "1"); ;

            XmlElement pobjOwn = pobjSup.CreateElement("OwnerID");
            pobjOwn.InnerText = "0";
            pobjList.AppendChild(pobjOwn);



            //req
            string requestXML = pobjSup.OuterXml;
            string responseXML = null;
            string fileName = null;
            try
            {
                sessionManager = new Interop.QBXMLRP2.RequestProcessor2();
                sessionManager.OpenConnection("", "Label Connector");
                fileName = sessionManager.BeginSession("", Interop.QBXMLRP2.QBFileMode.qbFileOpenDoNotCare);
                // The session handling matches GetItemCustomFieldsList, including the empty file
                // name that picks the open company file.
                responseXML = sessionManager.ProcessRequest(fileName, requestXML);

            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                //catch error likely from qb not open or access error
                System.Windows.Forms.MessageBox.Show(ex.Message.ToString(), "Label Connector",
                                                 System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                // A failed connection shows the COM error and returns the empty list, and the
                // finally block below still closes the session first. Callers therefore get an
                // empty list here, and null only when parsing fails.
                return list;
            }
            finally
            {
                // EndSession runs only when a session was begun; a failure during ProcessRequest
                // still ends it.
                if (fileName != null) { sessionManager.EndSession(fileName); }
                if (sessionManager != null) { sessionManager.CloseConnection(); }
            }



            try
            {
                //append response xml
                XmlDocument doc1 = new XmlDocument();
                doc1.LoadXml(responseXML);

                // Each DataExtDefRet is scanned the same way as in GetItemCustomFieldsList.
                XmlNodeList reponsenode1 = doc1.GetElementsByTagName("DataExtDefRet");
                int i = 0;
                foreach (XmlElement Ret in reponsenode1)
                {
                    XmlNodeList nodelist = Ret.ChildNodes;
                    foreach (XmlNode node in nodelist)
                    {
                        if (node.Name.Equals("DataExtName"))
                        {
                            foreach (XmlElement childNode in nodelist)
                            {
                                if (childNode.Name.Equals("AssignToObject"))
                                {
                                    // Only Item assignments count, so Customer-only definitions
                                    // are left out.
                                    if (childNode.InnerText == "Item")
                                    {
                                        // Here too a name starting with a digit is skipped, and an
                                        // empty name throws and yields null.
                                        if (!char.IsNumber(node.InnerText, 0))
                                        {
                                            list.Add(new QuickBooksField(tableid++, node.InnerText));
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    i++;
                }
                
            }
            catch (Exception ex)
            {
                // Any parse failure, including a missing response, returns null.
                return null;
            }

            return list;
        }



        #endregion

    }
}
