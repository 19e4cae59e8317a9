/*
 * Keeps a label template's XML file under the roaming application-data folder in step with edits
 * made to that template's fields. Both methods work the same way. Each loads the whole file named
 * after the template and checks that a template element with a templatename attribute sits under
 * the QuickBooks root. It then walks the field elements, changes the matching ones in memory and
 * writes the document back to the same path. LineBreakNodeExist gives a linebreak child to one
 * field bound to a given data source. UpdateTemplateDetails copies the values held on a
 * clsTemplateLabelXmlwork object into the field whose Id matches, adding optional child elements
 * with defaults when the file lacks them. No document is kept between calls, so the file on disk
 * is the only state the methods share, and each call sees what the previous call saved.
 */
using System;
using System.Xml;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {

        /// <summary>
        /// Adds a linebreak element to the first field that matches either data source name and has
        /// no linebreak yet, then saves the file. It returns true only when it added such an
        /// element. It returns false when every matching field already has one, when nothing
        /// matches, when no template element is found, or when any exception is thrown inside the
        /// try. In that last case nothing is saved.
        /// </summary>
        public bool LineBreakNodeExist(clsTemplateLabelXmlwork pobjTemplatexml, string pstrdatasourcename, string pstrchangedatasource)
        {
            // Stays false unless an element is actually added, so the result reports "added now"
            // rather than "already present".
            bool LineBreakPresent = false;
            // Runs outside the try, so a TemplateName that throws on ToString reaches the caller.
            // Example: TemplateName "Shelf" gives the expanded roaming path ending in QuickBooks
            // Label Connector\TemplateImageslist\Shelf.xml.
            string strDocumentName = System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\TemplateImageslist\\" + pobjTemplatexml.TemplateName.ToString() + ".xml");
            // A fresh document on every call, so nothing loaded by an earlier call is reused.
            XmlDocument xmldocsave = new XmlDocument();
            try
            {
                // A missing or malformed file throws here and ends in the catch below, which
                // returns false without writing anything.
                xmldocsave.Load(strDocumentName);
                // Only the first template element that carries a templatename attribute is taken.
                // Its presence decides whether any field is examined, but the search below is not
                // limited to it.
                XmlElement root = (XmlElement)xmldocsave.SelectSingleNode("/QuickBooks/template[@templatename]");
                if (root != null)
                {
                    // The relative path ".//field" is evaluated against the document node, so it
                    // collects field elements at any depth in the file, not only those beneath
                    // root.
                    var xmlNodeList = xmldocsave.SelectNodes(".//field");
                    foreach (XmlNode XMLNode in xmlNodeList)
                    {
                        if (XMLNode != null)
                        {
                            // The stored datasource is lowered and trimmed on every comparison.
                            // pstrdatasourcename is lowered and trimmed too, but
                            // pstrchangedatasource is compared exactly as passed. Example: a
                            // stored " Description " matches pstrdatasourcename "DESCRIPTION", yet
                            // matches pstrchangedatasource only when it is "description". A field
                            // with no datasource child makes the indexer return null, and the
                            // resulting exception is turned into false by the catch.
                            if (XMLNode["datasource"].InnerText.ToString().ToLower().Trim() == pstrdatasourcename.ToString().ToLower().Trim() || XMLNode["datasource"].InnerText.ToString().ToLower().Trim() == pstrchangedatasource)
                            {
                                // Fields that already have a linebreak child are passed over, so
                                // repeated calls never give one field a second linebreak element.
                                if (XMLNode["linebreak"] == null)
                                {
                                    XmlElement LineBreakNode = xmldocsave.CreateElement("linebreak");
                                    LineBreakNode.InnerText = null;
                                    // The new element becomes the last child of the field.
                                    XMLNode.AppendChild(LineBreakNode);
                                    // AppendChild on a node that is already in the tree first
                                    // detaches it from its parent. This line therefore moves the
                                    // field to the end of root's children, wherever in the
                                    // document it was found.
                                    root.AppendChild(XMLNode);
                                    // The template element's parent is the QuickBooks document
                                    // element, because it was selected by the absolute path, so
                                    // this moves the template to the last position among its
                                    // siblings rather than copying it.
                                    xmldocsave.DocumentElement.AppendChild(root);
                                    // Set only after the element is in place.
                                    LineBreakPresent = true;
                                    // Stops after the first addition, so at most one field is
                                    // changed per call, and the node list is not walked further
                                    // after nodes have been moved.
                                    break;
                                }
                            }
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // Any exception type is caught here, including one thrown while reading the
                // datasource of a malformed field.
                LineBreakPresent = false;
                // Returning from the catch skips the Save call below, so a failed call leaves the
                // file untouched.
                return LineBreakPresent;
            }
            // Runs even when no field was changed, rewriting the file with the content that was
            // just loaded. An exception from Save itself is not caught here.
            xmldocsave.Save(strDocumentName);
            return LineBreakPresent;
        }

        //update the data in xml file
        public bool UpdateTemplateDetails(clsTemplateLabelXmlwork pobjTemplatexml, string pstrgridfieldname, string pstrbarcodecategory, string pstrtranstype)
        {
            // Copies the values on pobjTemplatexml into each field element whose Id matches,
            // unless a renamed field would clash with a name already in the file. It returns false
            // when that clash happens, when no template element is found, or when an XmlException
            // is thrown. Otherwise it returns true once the second loop has visited any field
            // element, even when no Id matched or the fieldtype was none of those handled. Any
            // other exception, such as a file that does not exist or a field lacking an element
            // that is read without a null check, leaves the method without saving.
            bool blnUpdatestatus = false;
            // Same path rule as LineBreakNodeExist, and likewise evaluated outside the try, so the
            // file is addressed by TemplateName, not by anything stored inside it.
            string strDocumentName = System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\TemplateImageslist\\" + pobjTemplatexml.TemplateName.ToString() + ".xml");
            // Set by the clash check below, and it blocks the whole update loop.
            bool blnflag = false;
            // The document is created per call, so the clash check and the update both see the
            // file as last saved.
            XmlDocument xmldocsave = new XmlDocument();
            try
            {
                //Load the file
                xmldocsave.Load(strDocumentName);
                //get the root element tag
                XmlElement root = (XmlElement)xmldocsave.SelectSingleNode("/QuickBooks/template[@templatename]");
                // Without a template element both loops are skipped, the unchanged file is saved
                // again, and the result stays false.
                if (root != null)
                {
                    // Both loops walk this one list, collected from the whole document by the
                    // relative path, so fields outside the template element are checked and
                    // updated as well.
                    var xmlNodeList = xmldocsave.SelectNodes(".//field");
                    foreach (XmlNode XMLNode in xmlNodeList)
                    {
                        if (XMLNode != null)
                        {

                            // pobjTemplatexml.fieldname holds the edited name and
                            // pstrgridfieldname the name it is compared with. They are compared
                            // lowered and trimmed, and a difference is treated as a rename. The
                            // test does not involve XMLNode, so either every iteration checks for
                            // a clash or none does. Example: "Price" against " price " is not a
                            // rename, and the loop does nothing.
                            if (pobjTemplatexml.fieldname.ToString().ToLower().Trim() != pstrgridfieldname.ToLower().Trim())
                            {
                                // Example: with pstrgridfieldname "Price" and fieldname "Cost",
                                // any field whose stored fieldname is "COST " matches after
                                // lowering and trimming, and the update is refused. The field
                                // being edited still holds "Price" on disk, so it cannot clash
                                // with itself.
                                if (XMLNode["fieldname"].InnerText.ToString().ToLower().Trim() == pobjTemplatexml.fieldname.ToString().ToLower().Trim())
                                {
                                    // Marks the clash; the break below stops the search at the
                                    // first one found.
                                    blnflag = true;
                                    // The method still falls through to Save, so a refused rename
                                    // rewrites the unchanged file and returns false.
                                    blnUpdatestatus = false;
                                    break;
                                }
                            }

                        }
                    }
                    // The update runs only when no clash was found, or when the name was not
                    // changed at all.
                    if (!blnflag)
                    {
                        foreach (XmlNode XMLNode in xmlNodeList)
                        {
                            if (XMLNode != null)
                            {
                                // Ids are compared as strings, lowered and trimmed. There is no
                                // break, so every field carrying that Id is updated, not only the
                                // first.
                                if (XMLNode["Id"].InnerText.ToString().ToLower().Trim() == pobjTemplatexml.Id.ToString().ToLower().Trim())
                                {
                                    // The branch is chosen by fieldtype, lowered and trimmed:
                                    // "text", "barcode", "image" or "line". Any other value writes
                                    // nothing, yet the status below still becomes true.
                                    if (pobjTemplatexml.fieldtype.ToString().ToLower().Trim() == "text")
                                    {
                                        // Optional elements follow a create-or-overwrite pattern.
                                        // A field without fontbold gets a new element, and one
                                        // that has it is overwritten. In both paths a null
                                        // fontbold on the object stores "true", so a null never
                                        // clears the element to empty.
                                        if (XMLNode["fontbold"] == null)
                                        {
                                            XmlNode fontbold = xmldocsave.CreateElement("fontbold");
                                            if (pobjTemplatexml.fontbold != null)
                                            {
                                                fontbold.InnerText = pobjTemplatexml.fontbold.ToString();
                                            }
                                            else
                                            {
                                                fontbold.InnerText = "true";
                                            }
                                            XMLNode.AppendChild(fontbold);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.fontbold == null)
                                            {

                                                XMLNode["fontbold"].InnerText = "true";
                                            }
                                            else
                                            {

                                                XMLNode["fontbold"].InnerText = pobjTemplatexml.fontbold.ToString();
                                            }
                                        }
                                        //add new attribute textalign  
                                        if (XMLNode["textalign"] == null)
                                        {
                                            // Alignment, font type and colour all store "0" when
                                            // the object's value is null, whether the element is
                                            // new or already present.
                                            XmlNode textalign = xmldocsave.CreateElement("textalign");
                                            if (pobjTemplatexml.textAlign != null)
                                            {
                                                textalign.InnerText = pobjTemplatexml.textAlign.ToString();
                                            }
                                            else
                                            {
                                                textalign.InnerText = "0";
                                            }
                                            XMLNode.AppendChild(textalign);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.textAlign != null)
                                            {
                                                XMLNode["textalign"].InnerText = pobjTemplatexml.textAlign.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["textalign"].InnerText = "0";
                                            }
                                        }


                                        //Center,Left,Right
                                        if (XMLNode["LabelAlign"] == null)
                                        {
                                            // Same pattern as textalign, with "0" for null. The
                                            // local name textalign is reused for the LabelAlign,
                                            // FontType and FontColor elements; each block creates
                                            // the element named in its own CreateElement call.
                                            XmlNode textalign = xmldocsave.CreateElement("LabelAlign");
                                            if (pobjTemplatexml.LabelAlign != null)
                                            {
                                                textalign.InnerText = pobjTemplatexml.LabelAlign.ToString();
                                            }
                                            else
                                            {
                                                textalign.InnerText = "0";
                                            }
                                            XMLNode.AppendChild(textalign);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.LabelAlign != null)
                                            {
                                                XMLNode["LabelAlign"].InnerText = pobjTemplatexml.LabelAlign.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["LabelAlign"].InnerText = "0";
                                            }

                                        }
                                        //Bold,Itlaic,Shrink
                                        if (XMLNode["FontType"] == null)
                                        {
                                            XmlNode textalign = xmldocsave.CreateElement("FontType");
                                            if (pobjTemplatexml.FontType != null)
                                            {
                                                textalign.InnerText = pobjTemplatexml.FontType.ToString();
                                            }
                                            else
                                            {
                                                textalign.InnerText = "0";
                                            }
                                            XMLNode.AppendChild(textalign);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.FontType != null)
                                            {
                                                XMLNode["FontType"].InnerText = pobjTemplatexml.FontType.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["FontType"].InnerText = "0";
                                            }

                                        }
                                        //Black,Red,Blue
                                        if (XMLNode["FontColor"] == null)
                                        {
                                            XmlNode textalign = xmldocsave.CreateElement("FontColor");
                                            if (pobjTemplatexml.FontColor != null)
                                            {
                                                textalign.InnerText = pobjTemplatexml.FontColor.ToString();
                                            }
                                            else
                                            {
                                                textalign.InnerText = "0";
                                            }
                                            XMLNode.AppendChild(textalign);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.FontColor != null)
                                            {
                                                XMLNode["FontColor"].InnerText = pobjTemplatexml.FontColor.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["FontColor"].InnerText = "0";
                                            }

                                        }

                                        //Other Print Quantity 
                                        if (XMLNode["OtherPrintQty"] == null)
                                        {
                                            // OtherPrintQty falls back to the word "Unchecked" on
                                            // null rather than to "0".
                                            XmlNode OtherPrintQty = xmldocsave.CreateElement("OtherPrintQty");
                                            if (pobjTemplatexml.OtherPrintQty != null)
                                            {
                                                OtherPrintQty.InnerText = pobjTemplatexml.OtherPrintQty.ToString();
                                            }
                                            else
                                            {
                                                OtherPrintQty.InnerText = "Unchecked";
                                            }
                                            XMLNode.AppendChild(OtherPrintQty);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.OtherPrintQty != null)
                                            {
                                                XMLNode["OtherPrintQty"].InnerText = pobjTemplatexml.OtherPrintQty.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["OtherPrintQty"].InnerText = "Unchecked";
                                            }

                                        }

                                        //Timming Text
                                        if (XMLNode["TrimTextValue"] == null)
                                        {
                                            // The trim settings (TrimTextValue, TrimSelection and
                                            // TrimTextValue1) fall back to an empty string on
                                            // null, so a null on the object clears any value
                                            // already stored.
                                            XmlNode TrimTextValue = xmldocsave.CreateElement("TrimTextValue");

                                            if (pobjTemplatexml.trimTextValue != null)
                                            {
                                                TrimTextValue.InnerText = pobjTemplatexml.trimTextValue.ToString();
                                            }
                                            else
                                            {
                                                TrimTextValue.InnerText = "";
                                            }


                                            XMLNode.AppendChild(TrimTextValue);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.trimTextValue != null)
                                            {
                                                XMLNode["TrimTextValue"].InnerText = pobjTemplatexml.trimTextValue.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["TrimTextValue"].InnerText = "";
                                            }
                                        }
                                        //TrimSelection
                                        if (XMLNode["TrimSelection"] == null)
                                        {
                                            XmlNode TrimSelection = xmldocsave.CreateElement("TrimSelection");

                                            if (pobjTemplatexml.trimSelection != null)
                                            {
                                                TrimSelection.InnerText = pobjTemplatexml.trimSelection.ToString();
                                            }
                                            else
                                            {
                                                TrimSelection.InnerText = "";
                                            }


                                            XMLNode.AppendChild(TrimSelection);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.trimSelection != null)
                                            {
                                                XMLNode["TrimSelection"].InnerText = pobjTemplatexml.trimSelection.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["TrimSelection"].InnerText = "";
                                            }
                                        }
                                        //Append Barcode 01/05/21
                                        if (XMLNode["barcharvisible"] == null)
                                        {
                                            // When barcharvisible is new and the object's value is
                                            // null, the element is appended with no text, while an
                                            // existing element gets "True" instead. Example: for a
                                            // field lacking the element with a null value, this
                                            // block appends it empty, and the repeat block further
                                            // down then finds it and writes "True".
                                            XmlNode OtherPrintQty = xmldocsave.CreateElement("barcharvisible");
                                            if (pobjTemplatexml.barcharvisible != null)
                                            {
                                                OtherPrintQty.InnerText = pobjTemplatexml.barcharvisible.ToString();
                                            }
                                            XMLNode.AppendChild(OtherPrintQty);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.barcharvisible != null)
                                            {
                                                XMLNode["barcharvisible"].InnerText = pobjTemplatexml.barcharvisible.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["barcharvisible"].InnerText = "True";
                                            }

                                        }
                                        //Trim Text Value ( radio button: left, right)
                                        if (XMLNode["TrimTextValue1"] == null)
                                        {
                                            // The element name carries a trailing 1, which keeps
                                            // it distinct from TrimTextValue above; it is filled
                                            // from trimTextValue1.
                                            XmlNode TrimTextValue = xmldocsave.CreateElement("TrimTextValue1");
                                            if (pobjTemplatexml.trimTextValue1 != null)
                                            {
                                                TrimTextValue.InnerText = pobjTemplatexml.trimTextValue1.ToString();
                                            }
                                            else
                                            {
                                                TrimTextValue.InnerText = "";
                                            }
                                            XMLNode.AppendChild(TrimTextValue);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.trimTextValue1 != null)
                                            {
                                                XMLNode["TrimTextValue1"].InnerText = pobjTemplatexml.trimTextValue1.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["TrimTextValue1"].InnerText = "";
                                            }
                                        }

                                        //Append Barcode 15/04/21
                                        if (XMLNode["barcodestring"] == null)
                                        {
                                            // barcodestring is left without text when newly
                                            // created from a null value, and set to an empty
                                            // string when it already exists.
                                            XmlNode BarcodeX = xmldocsave.CreateElement("barcodestring");
                                            if (pobjTemplatexml.barcodestring != null)
                                            {
                                                BarcodeX.InnerText = pobjTemplatexml.barcodestring.ToString();
                                            }
                                            XMLNode.AppendChild(BarcodeX);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.barcodestring != null)
                                            {
                                                XMLNode["barcodestring"].InnerText = pobjTemplatexml.barcodestring.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["barcodestring"].InnerText = "";
                                            }
                                        }
                                        // These four elements are read through the indexer with no
                                        // null check, so a text field lacking any of them throws
                                        // NullReferenceException. That is not caught by this
                                        // method, so the file is not saved.
                                        XMLNode["fieldname"].InnerText = pobjTemplatexml.fieldname.ToString();
                                        XMLNode["datasource"].InnerText = pobjTemplatexml.datasource.ToString();
                                        XMLNode["datasourcetext"].InnerText = pobjTemplatexml.datasourcetext.ToString();
                                        XMLNode["testdata"].InnerText = pobjTemplatexml.testdata.ToString();
                                        if (XMLNode["delimiter"] != null)
                                        {
                                            // An existing delimiter stores "" for null, empty or
                                            // whitespace-only input, and otherwise the value
                                            // untrimmed. Example: "  " becomes "" and " , " is
                                            // kept as " , ".
                                            XMLNode["delimiter"].InnerText = !string.IsNullOrWhiteSpace(pobjTemplatexml.delimiter) ? System.Convert.ToString(pobjTemplatexml.delimiter) : "";
                                        }
                                        else
                                        {
                                            XmlElement delimiter = xmldocsave.CreateElement("delimiter");
                                            delimiter.InnerText = !string.IsNullOrWhiteSpace(pobjTemplatexml.delimiter) ? System.Convert.ToString(pobjTemplatexml.delimiter) : "";
                                            if (delimiter.InnerText != "")
                                            {
                                                // A blank or whitespace delimiter adds no element at
                                                // all.
                                                XMLNode.AppendChild(delimiter);
                                            }
                                        }
                                        // wordwrap must already exist on the field; an empty value
                                        // is stored as "0".
                                        XMLNode["wordwrap"].InnerText = pobjTemplatexml.wordwrap != "" ? pobjTemplatexml.wordwrap.ToString() : "0";

                                        //To write line break feature

                                        if (pstrtranstype == "item list" && pobjTemplatexml.datasource.ToLower().Trim() == "description")
                                        {
                                            if (XMLNode["linebreak"] == null)
                                            {
                                                XmlNode linebreak = xmldocsave.CreateElement("linebreak");
                                                // A non-blank value is trimmed before storing, so "
                                                // 40 " becomes "40". Blank input assigns null to
                                                // InnerText instead of a string.
                                                linebreak.InnerText = !string.IsNullOrWhiteSpace(pobjTemplatexml.linebreak) ? pobjTemplatexml.linebreak.ToString().Trim() : null;
                                                XMLNode.AppendChild(linebreak);
                                            }
                                            else
                                            {
                                                XMLNode["linebreak"].InnerText = !string.IsNullOrWhiteSpace(pobjTemplatexml.linebreak) ? pobjTemplatexml.linebreak.ToString().Trim() : null;
                                            }
                                        }
                                        // The orientation is written by the orientation block below.
                                        XMLNode["xposition"].InnerText = pobjTemplatexml.xposition.ToString();
                                        // Position and font size are written straight into
                                        // elements that must already exist. fontsize is written
                                        // once more, with the same value, at the end of this
                                        // branch.
                                        XMLNode["yposition"].InnerText = pobjTemplatexml.yposition.ToString();
                                        XMLNode["fontsize"].InnerText = pobjTemplatexml.fontsize.ToString();
                                        // xoriginalposition follows the same pattern in every
                                        // branch. A new element is left without text when the
                                        // value is null. An existing one is overwritten with the
                                        // value's ToString, with no null fallback.
                                        if (XMLNode["xoriginalposition"] == null)
                                        {
                                            XmlNode xoriginalposition = xmldocsave.CreateElement("xoriginalposition");
                                            if (pobjTemplatexml.xoriginalposition != null)
                                            {
                                                xoriginalposition.InnerText = pobjTemplatexml.xoriginalposition.ToString();
                                            }
                                            XMLNode.AppendChild(xoriginalposition);
                                        }
                                        else
                                        {
                                            XMLNode["xoriginalposition"].InnerText = pobjTemplatexml.xoriginalposition.ToString();
                                        }
                                        // Same handling as xoriginalposition, applied to the
                                        // vertical original position.
                                        if (XMLNode["yoriginalposition"] == null)
                                        {
                                            XmlNode yoriginalposition = xmldocsave.CreateElement("yoriginalposition");
                                            if (pobjTemplatexml.yoriginalposition != null)
                                            {
                                                yoriginalposition.InnerText = pobjTemplatexml.yoriginalposition.ToString();
                                            }
                                            XMLNode.AppendChild(yoriginalposition);
                                        }
                                        else
                                        {
                                            XMLNode["yoriginalposition"].InnerText = pobjTemplatexml.yoriginalposition.ToString();
                                        }
                                        //Append Barcode 01/05/21
                                        if (XMLNode["barcharvisible"] == null)
                                        {
                                            // On this second pass the earlier barcharvisible block
                                            // has already appended the element, so this creation
                                            // path is not reached for a text field.
                                            XmlNode OtherPrintQty = xmldocsave.CreateElement("barcharvisible");
                                            if (pobjTemplatexml.barcharvisible != null)
                                            {
                                                OtherPrintQty.InnerText = pobjTemplatexml.barcharvisible.ToString();
                                            }
                                            XMLNode.AppendChild(OtherPrintQty);
                                        }
                                        else
                                        {
                                            // This is the path taken on every text update. It
                                            // turns a null barcharvisible into "True", even when
                                            // the earlier block has just created the element
                                            // empty.
                                            if (pobjTemplatexml.barcharvisible != null)
                                            {
                                                XMLNode["barcharvisible"].InnerText = pobjTemplatexml.barcharvisible.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["barcharvisible"].InnerText = "True";
                                            }

                                        }


                                        // 24/4/20 Text Orientation.
                                        if (XMLNode["orientation"] == null)
                                        {
                                            // A new orientation element is left without text when
                                            // the value is null. An existing one gets "0" for both
                                            // null and empty input.
                                            XmlNode orientation = xmldocsave.CreateElement("orientation");
                                            if (pobjTemplatexml.orientation != null)
                                            {
                                                orientation.InnerText = pobjTemplatexml.orientation.ToString();
                                            }
                                            XMLNode.AppendChild(orientation);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.orientation != null)
                                            {
                                                XMLNode["orientation"].InnerText = pobjTemplatexml.orientation != "" ? pobjTemplatexml.orientation.ToString() : "0";
                                            }
                                            else
                                            {
                                                XMLNode["orientation"].InnerText = "0";
                                            }
                                        }

                                        // Rewrites the value already written above, so the stored
                                        // font size matches the object either way.
                                        XMLNode["fontsize"].InnerText = pobjTemplatexml.fontsize.ToString();
                                    }
                                    else if (pobjTemplatexml.fieldtype.ToString().ToLower().Trim() == "barcode")
                                    {
                                        // A barcode field must already have these elements.
                                        // barcodetype is written only in this branch.
                                        XMLNode["fieldname"].InnerText = pobjTemplatexml.fieldname.ToString();
                                        XMLNode["datasource"].InnerText = pobjTemplatexml.datasource.ToString();
                                        XMLNode["datasourcetext"].InnerText = pobjTemplatexml.datasourcetext.ToString();
                                        XMLNode["barcodetype"].InnerText = pobjTemplatexml.barcodetype.ToString();
                                        XMLNode["testdata"].InnerText = pobjTemplatexml.testdata.ToString();
                                        //align
                                        if (XMLNode["LabelAlign"] == null)
                                        {
                                            // Same LabelAlign handling as in the text branch, with
                                            // "0" standing in for null.
                                            XmlNode textalign = xmldocsave.CreateElement("LabelAlign");
                                            if (pobjTemplatexml.LabelAlign != null)
                                            {
                                                textalign.InnerText = pobjTemplatexml.LabelAlign.ToString();
                                            }
                                            else
                                            {
                                                textalign.InnerText = "0";
                                            }
                                            XMLNode.AppendChild(textalign);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.LabelAlign != null)
                                            {
                                                XMLNode["LabelAlign"].InnerText = pobjTemplatexml.LabelAlign.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["LabelAlign"].InnerText = "0";
                                            }

                                        }
                                        // Here delimiter is only updated when the field already
                                        // has it, and is never created. The value is stored as
                                        // given, so whitespace is kept, unlike the text branch,
                                        // which reduces whitespace to "".
                                        if (XMLNode["delimiter"] != null)
                                        {
                                            XMLNode["delimiter"].InnerText = pobjTemplatexml.delimiter != "" ? pobjTemplatexml.delimiter.ToString() : "";
                                        }
                                        //QR Code
                                        // QR Code Orientation
                                        if (XMLNode["orientation"] == null)
                                        {
                                            // Orientation for barcodes uses the same rules as the
                                            // text branch: empty when created from null, "0" for
                                            // null or empty when overwriting.
                                            XmlNode orientation = xmldocsave.CreateElement("orientation");
                                            if (pobjTemplatexml.orientation != null)
                                            {
                                                orientation.InnerText = pobjTemplatexml.orientation.ToString();
                                            }
                                            XMLNode.AppendChild(orientation);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.orientation != null)
                                            {
                                                XMLNode["orientation"].InnerText = pobjTemplatexml.orientation != "" ? pobjTemplatexml.orientation.ToString() : "0";
                                            }
                                            else
                                            {
                                                XMLNode["orientation"].InnerText = "0";
                                            }
                                        }
                                        XMLNode["xposition"].InnerText = pobjTemplatexml.xposition.ToString();
                                        XMLNode["yposition"].InnerText = pobjTemplatexml.yposition.ToString();
                                        // Width and height are required elements for barcode
                                        // fields, written as the object's ToString.
                                        XMLNode["imgwidth"].InnerText = pobjTemplatexml.imgwidth.ToString();
                                        XMLNode["imgheight"].InnerText = pobjTemplatexml.imgheight.ToString();
                                        if (XMLNode["xoriginalposition"] == null)
                                        {
                                            XmlNode xoriginalposition = xmldocsave.CreateElement("xoriginalposition");
                                            if (pobjTemplatexml.xoriginalposition != null)
                                            {
                                                xoriginalposition.InnerText = pobjTemplatexml.xoriginalposition.ToString();
                                            }
                                            XMLNode.AppendChild(xoriginalposition);
                                        }
                                        else
                                        {
                                            XMLNode["xoriginalposition"].InnerText = pobjTemplatexml.xoriginalposition.ToString();
                                        }
                                        if (XMLNode["yoriginalposition"] == null)
                                        {
                                            XmlNode yoriginalposition = xmldocsave.CreateElement("yoriginalposition");
                                            if (pobjTemplatexml.yoriginalposition != null)
                                            {
                                                yoriginalposition.InnerText = pobjTemplatexml.yoriginalposition.ToString();
                                            }
                                            XMLNode.AppendChild(yoriginalposition);
                                        }
                                        else
                                        {
                                            XMLNode["yoriginalposition"].InnerText = pobjTemplatexml.yoriginalposition.ToString();
                                        }
                                        //update bar code char layout
                                        if (XMLNode["barcharvisible"] == null)
                                        {
                                            // Barcode fields pass through barcharvisible only
                                            // once. A new element from a null value therefore
                                            // stays empty, while an existing one gets "True".
                                            XmlNode barcharvisible = xmldocsave.CreateElement("barcharvisible");
                                            if (pobjTemplatexml.barcharvisible != null)
                                            {
                                                barcharvisible.InnerText = pobjTemplatexml.barcharvisible.ToString();
                                            }
                                            XMLNode.AppendChild(barcharvisible);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.barcharvisible != null)
                                            {
                                                XMLNode["barcharvisible"].InnerText = pobjTemplatexml.barcharvisible.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["barcharvisible"].InnerText = "True";
                                            }

                                        }
                                        //Append Barcode 15/05/21
                                        if (XMLNode["barcodestring"] == null)
                                        {
                                            // Same barcodestring rule as the text branch: empty on
                                            // creation from null, cleared to "" when it already
                                            // exists.
                                            XmlNode BarcodeX = xmldocsave.CreateElement("barcodestring");
                                            if (pobjTemplatexml.barcodestring != null)
                                            {
                                                BarcodeX.InnerText = pobjTemplatexml.barcodestring.ToString();
                                            }
                                            XMLNode.AppendChild(BarcodeX);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.barcodestring != null)
                                            {
                                                XMLNode["barcodestring"].InnerText = pobjTemplatexml.barcodestring.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["barcodestring"].InnerText = "";
                                            }
                                        }
                                        //Add Barcode Readable Character View and Align
                                        if (XMLNode["DataCharView"] == null)
                                        {
                                            // The readable-character view and alignment elements
                                            // are left without text when created from a null
                                            // value. When they already exist, a null value stores
                                            // "1" rather than "0".
                                            XmlNode BarcodeX = xmldocsave.CreateElement("DataCharView");
                                            if (pobjTemplatexml.DataCharView != null)
                                            {
                                                BarcodeX.InnerText = pobjTemplatexml.DataCharView.ToString();
                                            }
                                            XMLNode.AppendChild(BarcodeX);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.DataCharView != null)
                                            {
                                                XMLNode["DataCharView"].InnerText = pobjTemplatexml.DataCharView.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["DataCharView"].InnerText = "1";
                                            }
                                        }
                                        //Add Barcode Readable Character View and Align
                                        if (XMLNode["DataCharAlign"] == null)
                                        {
                                            XmlNode BarcodeX = xmldocsave.CreateElement("DataCharAlign");
                                            if (pobjTemplatexml.DataCharAlign != null)
                                            {
                                                BarcodeX.InnerText = pobjTemplatexml.DataCharAlign.ToString();
                                            }
                                            XMLNode.AppendChild(BarcodeX);
                                        }
                                        else
                                        {
                                            if (pobjTemplatexml.DataCharAlign != null)
                                            {
                                                XMLNode["DataCharAlign"].InnerText = pobjTemplatexml.DataCharAlign.ToString();
                                            }
                                            else
                                            {
                                                XMLNode["DataCharAlign"].InnerText = "1";
                                            }

                                        }
                                        //height resized
                                        if (XMLNode["imgnewwidth"] != null)
                                        {

                                            // imgnewwidth is updated only if the field already has
                                            // it, with an empty value stored as "0". This method
                                            // never creates it.
                                            XMLNode["imgnewwidth"].InnerText = pobjTemplatexml.imgnewwidth != "" ? pobjTemplatexml.imgnewwidth.ToString() : "0";
                                        }
                                        // Barcode fields also keep a font size, written into an
                                        // element that must already exist.
                                        XMLNode["fontsize"].InnerText = pobjTemplatexml.fontsize.ToString();


                                    }
                                    else if (pobjTemplatexml.fieldtype.ToString().ToLower().Trim() == "image")
                                    {
                                        // An image field must already have these elements. imgpath
                                        // is filled from originimgpath, not from a property named
                                        // imgpath.
                                        XMLNode["fieldname"].InnerText = pobjTemplatexml.fieldname.ToString();
                                        XMLNode["fieldtype"].InnerText = pobjTemplatexml.fieldtype.ToString();
                                        XMLNode["imgpath"].InnerText = pobjTemplatexml.originimgpath.ToString();
                                        XMLNode["resizeimgpath"].InnerText = pobjTemplatexml.resizeimgpath.ToString();
                                        // aspectratio is written only for image fields;
                                        // orientation here has no creation path and maps an empty
                                        // value to "0".
                                        XMLNode["aspectratio"].InnerText = pobjTemplatexml.aspectratio.ToString();
                                        XMLNode["orientation"].InnerText = pobjTemplatexml.orientation != "" ? pobjTemplatexml.orientation.ToString() : "0";
                                        XMLNode["imgwidth"].InnerText = pobjTemplatexml.imgwidth.ToString();
                                        XMLNode["imgheight"].InnerText = pobjTemplatexml.imgheight.ToString();
                                        XMLNode["xposition"].InnerText = pobjTemplatexml.xposition.ToString();
                                        XMLNode["yposition"].InnerText = pobjTemplatexml.yposition.ToString();
                                        if (XMLNode["xoriginalposition"] == null)
                                        {
                                            XmlNode xoriginalposition = xmldocsave.CreateElement("xoriginalposition");
                                            if (pobjTemplatexml.xoriginalposition != null)
                                            {
                                                xoriginalposition.InnerText = pobjTemplatexml.xoriginalposition.ToString();
                                            }
                                            XMLNode.AppendChild(xoriginalposition);
                                        }
                                        else
                                        {
                                            XMLNode["xoriginalposition"].InnerText = pobjTemplatexml.xoriginalposition.ToString();
                                        }
                                        if (XMLNode["yoriginalposition"] == null)
                                        {
                                            XmlNode yoriginalposition = xmldocsave.CreateElement("yoriginalposition");
                                            if (pobjTemplatexml.yoriginalposition != null)
                                            {
                                                yoriginalposition.InnerText = pobjTemplatexml.yoriginalposition.ToString();
                                            }
                                            XMLNode.AppendChild(yoriginalposition);
                                        }
                                        else
                                        {
                                            XMLNode["yoriginalposition"].InnerText = pobjTemplatexml.yoriginalposition.ToString();
                                        }
                                        

                                        // The imagestring element must exist. A null value on the
                                        // object clears it to an empty string.
                                        if(pobjTemplatexml.imagestring != null)
                                        {
                                            XMLNode["imagestring"].InnerText = pobjTemplatexml.imagestring.ToString(); 

                                        } else
                                        {
                                            XMLNode["imagestring"].InnerText = ""; 

                                        }


                                        //Main datasource add
                                        if (XMLNode["datasource"] == null)
                                        {
                                            // For image fields datasource may be missing, and is
                                            // then created with "0" standing in for a blank value.
                                            // An existing element takes the value as given.
                                            // Example: an empty datasource yields "0" on a new
                                            // element but "" on an existing one.
                                            XmlNode datasource = xmldocsave.CreateElement("datasource");
                                            datasource.InnerText = !string.IsNullOrWhiteSpace(pobjTemplatexml.datasource) ? pobjTemplatexml.datasource.ToString() : "0";
                                            XMLNode.AppendChild(datasource);
                                        }
                                        else
                                        {
                                            XMLNode["datasource"].InnerText = pobjTemplatexml.datasource.ToString();
                                        }

                                        //datasourcetext
                                        if (XMLNode["datasourcetext"] == null)
                                        {
                                            // datasourcetext uses the same rule: "0" for blank
                                            // only when the element is newly created.
                                            XmlNode datasource = xmldocsave.CreateElement("datasourcetext");
                                            datasource.InnerText = !string.IsNullOrWhiteSpace(pobjTemplatexml.datasourcetext) ? pobjTemplatexml.datasourcetext.ToString() : "0";
                                            XMLNode.AppendChild(datasource);
                                        }
                                        else
                                        {
                                            XMLNode["datasourcetext"].InnerText = pobjTemplatexml.datasourcetext.ToString();
                                        }

                                        // A missing UseFixedImage is created as "True", ignoring
                                        // the object. Likewise UseVariableImage and
                                        // UseDynamicImage are created as "False". Only an existing
                                        // element takes the object's value. Example: a field saved
                                        // for the first time with UseDynamicImage true stores
                                        // "False", and the object's choice lands only on the next
                                        // save.
                                        if (XMLNode["UseFixedImage"] == null)
                                        {
                                            XmlNode UseImage = xmldocsave.CreateElement("UseFixedImage");
                                            UseImage.InnerText = "True";
                                            XMLNode.AppendChild(UseImage);
                                        }
                                        else
                                        {
                                            XMLNode["UseFixedImage"].InnerText = pobjTemplatexml.UseFixedImage.ToString();
                                        }
                                        if (XMLNode["UseVariableImage"] == null)
                                        {
                                            XmlNode UseImage = xmldocsave.CreateElement("UseVariableImage");
                                            UseImage.InnerText = "False";
                                            XMLNode.AppendChild(UseImage);
                                        }
                                        else
                                        {
                                            XMLNode["UseVariableImage"].InnerText = pobjTemplatexml.UseVariableImage.ToString();
                                        }
                                        if (XMLNode["UseDynamicImage"] == null)
                                        {
                                            XmlNode UseImage = xmldocsave.CreateElement("UseDynamicImage");
                                            UseImage.InnerText = "False";
                                            XMLNode.AppendChild(UseImage);
                                        }
                                        else
                                        {
                                            XMLNode["UseDynamicImage"].InnerText = pobjTemplatexml.UseDynamicImage.ToString();
                                        }

                                    }
                                    else if (pobjTemplatexml.fieldtype.ToString().ToLower().Trim() == "line")
                                    {
                                        // Line fields reuse the image layout elements, without
                                        // aspectratio, datasource or the image-use flags. Each
                                        // element must already exist except the original
                                        // positions.
                                        XMLNode["fieldname"].InnerText = pobjTemplatexml.fieldname.ToString();
                                        XMLNode["fieldtype"].InnerText = pobjTemplatexml.fieldtype.ToString();
                                        XMLNode["imgpath"].InnerText = pobjTemplatexml.originimgpath.ToString();
                                        XMLNode["resizeimgpath"].InnerText = pobjTemplatexml.resizeimgpath.ToString();
                                        XMLNode["orientation"].InnerText = pobjTemplatexml.orientation != "" ? pobjTemplatexml.orientation.ToString() : "0";
                                        XMLNode["imgwidth"].InnerText = pobjTemplatexml.imgwidth.ToString();
                                        XMLNode["imgheight"].InnerText = pobjTemplatexml.imgheight.ToString();
                                        XMLNode["xposition"].InnerText = pobjTemplatexml.xposition.ToString();
                                        XMLNode["yposition"].InnerText = pobjTemplatexml.yposition.ToString();
                                        // The original positions are the only elements this branch
                                        // creates when missing.
                                        if (XMLNode["xoriginalposition"] == null)
                                        {
                                            XmlNode xoriginalposition = xmldocsave.CreateElement("xoriginalposition");
                                            if (pobjTemplatexml.xoriginalposition != null)
                                            {
                                                xoriginalposition.InnerText = pobjTemplatexml.xoriginalposition.ToString();
                                            }
                                            XMLNode.AppendChild(xoriginalposition);
                                        }
                                        else
                                        {
                                            XMLNode["xoriginalposition"].InnerText = pobjTemplatexml.xoriginalposition.ToString();
                                        }
                                        if (XMLNode["yoriginalposition"] == null)
                                        {
                                            XmlNode yoriginalposition = xmldocsave.CreateElement("yoriginalposition");
                                            if (pobjTemplatexml.yoriginalposition != null)
                                            {
                                                yoriginalposition.InnerText = pobjTemplatexml.yoriginalposition.ToString();
                                            }
                                            XMLNode.AppendChild(yoriginalposition);
                                        }
                                        else
                                        {
                                            XMLNode["yoriginalposition"].InnerText = pobjTemplatexml.yoriginalposition.ToString();
                                        }
                                        // imagestring is written straight from the object's
                                        // ToString, without the empty-string fallback used by the
                                        // image branch.
                                        XMLNode["imagestring"].InnerText = pobjTemplatexml.imagestring.ToString();
                                    }

                                }
                                // Set for every field element the loop visits, whether or not its
                                // Id matched, so any template with at least one field yields true
                                // unless an exception occurs.
                                blnUpdatestatus = true;
                            }
                        }
                    }
                }


            }
            catch (XmlException xEx)
            {
                // Only XmlException is caught, which is what Load throws on a malformed file; the
                // return skips Save, so the file keeps its previous content.
                blnUpdatestatus = false;
                return blnUpdatestatus;
            }
            // Reached both after a completed update and after a refused rename, so the file is
            // rewritten in either case.
            xmldocsave.Save(strDocumentName);
            return blnUpdatestatus;
        }

    }
}
