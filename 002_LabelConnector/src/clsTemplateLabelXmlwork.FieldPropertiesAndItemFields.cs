/*
 * Reads custom field definitions from QuickBooks through a QBXML request and reads, edits and
 * saves label-template XML files on disk. The QuickBooks query builds a DataExtDefQuery document,
 * sends it through a RequestProcessor2 session that is always ended and closed in a finally block,
 * and keeps the names of definitions assigned to Customer. The two field-properties readers load a
 * template file, walk its field elements and build one clsTemplateLabelXmlwork per match, choosing
 * the property set by fieldtype: image, line, or anything else. The remaining methods rename the
 * template attribute, add, remove or read a CustomItemFields block, and delete a single field by
 * Id. The editing methods share one pattern: load the whole file into an XmlDocument, change the
 * DOM, then save it back to the same path.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text.RegularExpressions;
using Interop.QBXMLRP2;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// Returns the names of QuickBooks custom field definitions assigned to Customer, numbered
        /// from 1 in the order QuickBooks returns them. It returns null when the response cannot be
        /// parsed, and an empty list when it parses but nothing matches. Callers must therefore
        /// tell null apart from empty.
        /// </summary>
        public List<QuickBooksField> GetCustomCustomForInvoiceSetting()
        {
            // Running number handed to each QuickBooksField added below. With three matching
            // definitions the ids come out as 1, 2 and 3.
            int id = 1;
            List<QuickBooksField> customInvoiceListQB = new List<QuickBooksField>();
            XmlDocument requestXmlDoc = new XmlDocument();
            // The XML declaration and the qbxml processing instruction must come before the QBXML
            // root element, so they are appended first. The processing instruction carries the
            // QBXML version that the request is written against.
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", null, null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"13.0\""));
            XmlElement qbXML = requestXmlDoc.CreateElement("QBXML");
            requestXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError applies to the whole message set. Here the set holds only the single
            // DataExtDefQueryRq, so it affects just that one request.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement customFieldQueryRq = requestXmlDoc.CreateElement("DataExtDefQueryRq");
            qbXMLMsgsRq.AppendChild(customFieldQueryRq);
            // requestID is echoed back on the matching response element. With only one request in
            // the set it is not read back anywhere below.
            customFieldQueryRq.SetAttribute("requestID", "1");
            XmlElement ownerID = requestXmlDoc.CreateElement("OwnerID");
            // The OwnerID value is the only filter placed on the definition query. Changing it
            // changes which set of definitions QuickBooks returns.
            ownerID.InnerText = "0";
            customFieldQueryRq.AppendChild(ownerID);
            // OuterXml serialises the whole document, declaration and processing instruction
            // included. This string is exactly what ProcessRequest receives.
            String requestXML = requestXmlDoc.OuterXml;
            // These three are declared outside the try so the finally block can see how far the
            // connection got before any failure.
            RequestProcessor2 sessionManager = null;
            string ticket = null;
            string responseXMLStr = null;
            try
            {
                // The connection is opened under the application name "Label Connector" with an
                // empty application id. The session is then begun with an empty company-file path
                // and qbFileOpenDoNotCare.
                sessionManager = new RequestProcessor2();
                sessionManager.OpenConnection("", "Label Connector");
                ticket = sessionManager.BeginSession("", QBFileMode.qbFileOpenDoNotCare);
                // A COMException from any of these calls is swallowed by the empty catch. That
                // leaves responseXMLStr null for the parsing step below, and a null or unparsable
                // response ends in the second catch, which returns null.
                responseXMLStr = sessionManager.ProcessRequest(ticket, requestXML);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
            finally
            {
                // The session is ended only if BeginSession produced a ticket. This step runs
                // before CloseConnection, because the session belongs to the open connection.
                if (ticket != null)
                {
                    sessionManager.EndSession(ticket);
                }
                // Closes the connection whenever the processor object was created, even when
                // OpenConnection or BeginSession threw.
                if (sessionManager != null)
                {
                    sessionManager.CloseConnection();
                }
            }
            try
            {
                // Parsing runs in its own try, so any failure while reading the response returns
                // null instead of a partial list.
                XmlDocument tempXmlDoc = new XmlDocument();
                tempXmlDoc.LoadXml(responseXMLStr);
                // GetElementsByTagName finds DataExtDefRet elements at any depth of the response,
                // one per returned definition.
                XmlNodeList dataExtDefRet = tempXmlDoc.GetElementsByTagName("DataExtDefRet");
                int i = 0;
                foreach (XmlElement node in dataExtDefRet)
                {
                    // Works on the child nodes of one definition. Each DataExtName is paired only
                    // with an AssignToObject from the same record.
                    XmlNodeList list = node.ChildNodes;
                    foreach (XmlNode ch in list)
                    {
                        // For each DataExtName child, the loop below scans the same record's
                        // children for an AssignToObject equal to "Customer", compared exactly and
                        // case-sensitively.
                        if (ch.Name.Equals("DataExtName"))
                        {
                            foreach (XmlElement chfirst in list)
                            {
                                // A definition is skipped when its name starts with a digit. For
                                // example, "Ship Via" assigned to Customer is added, while "2nd
                                // Contact" is not.
                                if (chfirst.Name.Equals("AssignToObject") && chfirst.InnerText == "Customer" && !char.IsNumber(ch.InnerText, 0))
                                {
                                    customInvoiceListQB.Add(new QuickBooksField(id++, ch.InnerText));
                                    // break stops the sibling scan after the first match. A name
                                    // is therefore added at most once per DataExtName, even if the
                                    // record lists Customer more than once.
                                    break;
                                }
                            }
                        }
                    }
                    i++;
                }
            }
            catch (Exception)
            {
                // Any exception while loading or walking the response, including a cast failure in
                // the element loop, discards the items collected so far.
                return null;
            }
            return customInvoiceListQB;
        }
        /// <summary>
        /// Reads field definitions from a template file in the folder given by the "groupOrderdate"
        /// label setting. When pstrfieldId matches a field Id (compared case-insensitively and
        /// trimmed), only that field is returned. When pstrfieldId is empty or whitespace, every
        /// field is returned. Any exception ends the scan and returns whatever was collected so
        /// far, which is an empty list if the file cannot be loaded.
        /// </summary>
        public List<clsTemplateLabelXmlwork> GetFieldPropertiesLists(string pstrTemplateName, string pstrfieldId)
        {
            string templatefilepath = lobjQBConfiguration.GetLabelConfigSettings("groupOrderdate");
            List<clsTemplateLabelXmlwork> fieldPropertiedList = new List<clsTemplateLabelXmlwork>();
            // Environment variables in the configured folder are expanded after ".xml" is
            // appended. For example, a folder of "%appdata%\Labels" and a template name of "Box"
            // give the expanded form of "%appdata%\Labels\Box.xml".
            string strfilename = Environment.ExpandEnvironmentVariables(templatefilepath + "\\" + pstrTemplateName + ".xml");
            XmlDocument xdoc = new XmlDocument();
            try
            {
                xdoc.Load(strfilename);
                // The root check only confirms that a template element carrying a templatename
                // attribute exists under QuickBooks. The field search below starts from the
                // document, not from this element.
                XmlElement root = (XmlElement)xdoc.SelectSingleNode("/QuickBooks/template[@templatename]");
                if (root != null)
                {
                    // ".//field" matches field elements at any depth of the document, so fields
                    // under every template element are included.
                    XmlNodeList nodeList = xdoc.SelectNodes(".//field");
                    foreach (XmlNode node in nodeList)
                    {
                        if (node != null)
                        {
                            // fieldtype decides which constructor overload and property set are
                            // used. It is lower-cased and trimmed, so "Image " and "IMAGE" both
                            // count as image. A field with no fieldtype element throws here, and
                            // the catch ends the whole scan.
                            if (node["fieldtype"].InnerText.ToString().ToLower().Trim() == "image")
                            {
                                // The Id of the field is matched against the requested id after
                                // both are lower-cased and trimmed. The Id element is read without
                                // a null check, unlike in the argument list below.
                                if (node["Id"].InnerText.ToString().ToLower().Trim() == pstrfieldId.ToLower().Trim())
                                {
                                    // Image overload: the template name followed by nineteen
                                    // element texts in a fixed order. Any element missing from the
                                    // field is passed as null. The order must match the
                                    // constructor's parameter list exactly, because every argument
                                    // is a string and a swap would not be caught by the compiler.
                                    fieldPropertiedList.Add(new clsTemplateLabelXmlwork(pstrTemplateName,
                                            node["Id"] != null ? node["Id"].InnerText.ToString() : null,
                                            node["fieldtype"] != null ? node["fieldtype"].InnerText.ToString() : null,
                                            node["fieldname"] != null ? node["fieldname"].InnerText.ToString() : null,
                                            node["imgpath"] != null ? node["imgpath"].InnerText.ToString() : null,
                                            node["resizeimgpath"] != null ? node["resizeimgpath"].InnerText.ToString() : null,
                                            node["aspectratio"] != null ? node["aspectratio"].InnerText.ToString() : null,
                                            node["orientation"] != null ? node["orientation"].InnerText.ToString() : null,
                                            node["imgwidth"] != null ? node["imgwidth"].InnerText.ToString() : null,
                                            node["imgheight"] != null ? node["imgheight"].InnerText.ToString() : null,
                                            node["xposition"] != null ? node["xposition"].InnerText.ToString() : null,
                                            node["yposition"] != null ? node["yposition"].InnerText.ToString() : null,
                                            node["xoriginalposition"] != null ? node["xoriginalposition"].InnerText.ToString() : null,
                                            node["yoriginalposition"] != null ? node["yoriginalposition"].InnerText.ToString() : null,
                                            node["imagestring"] != null ? node["imagestring"].InnerText.ToString() : null,
                                            node["datasource"] != null ? node["datasource"].InnerText.ToString() : null,
                                            node["datasourcetext"] != null ? node["datasourcetext"].InnerText.ToString() : null,
                                            node["UseFixedImage"] != null ? node["UseFixedImage"].InnerText.ToString() : null,
                                            node["UseVariableImage"] != null ? node["UseVariableImage"].InnerText.ToString() : null,
                                            node["UseDynamicImage"] != null ? node["UseDynamicImage"].InnerText.ToString() : null
                                            ));
                                }
                                else if (string.IsNullOrWhiteSpace(pstrfieldId))
                                {
                                    // Same image property set as above. It is taken for every
                                    // image field when no id was requested.
                                    fieldPropertiedList.Add(new clsTemplateLabelXmlwork(pstrTemplateName,
                                            node["Id"] != null ? node["Id"].InnerText.ToString() : null,
                                            node["fieldtype"] != null ? node["fieldtype"].InnerText.ToString() : null,
                                            node["fieldname"] != null ? node["fieldname"].InnerText.ToString() : null,
                                            node["imgpath"] != null ? node["imgpath"].InnerText.ToString() : null,
                                            node["resizeimgpath"] != null ? node["resizeimgpath"].InnerText.ToString() : null,
                                            node["aspectratio"] != null ? node["aspectratio"].InnerText.ToString() : null,
                                            node["orientation"] != null ? node["orientation"].InnerText.ToString() : null,
                                            node["imgwidth"] != null ? node["imgwidth"].InnerText.ToString() : null,
                                            node["imgheight"] != null ? node["imgheight"].InnerText.ToString() : null,
                                            node["xposition"] != null ? node["xposition"].InnerText.ToString() : null,
                                            node["yposition"] != null ? node["yposition"].InnerText.ToString() : null,
                                            node["xoriginalposition"] != null ? node["xoriginalposition"].InnerText.ToString() : null,
                                            node["yoriginalposition"] != null ? node["yoriginalposition"].InnerText.ToString() : null,
                                            node["imagestring"] != null ? node["imagestring"].InnerText.ToString() : null,
                                            node["datasource"] != null ? node["datasource"].InnerText.ToString() : null,
                                            node["datasourcetext"] != null ? node["datasourcetext"].InnerText.ToString() : null,
                                            node["UseFixedImage"] != null ? node["UseFixedImage"].InnerText.ToString() : null,
                                            node["UseVariableImage"] != null ? node["UseVariableImage"].InnerText.ToString() : null,
                                            node["UseDynamicImage"] != null ? node["UseDynamicImage"].InnerText.ToString() : null
                                            ));
                                }
                            }
                            else if (node["fieldtype"].InnerText.ToString().ToLower().Trim() == "line")
                            {
                                // Line fields use a shorter overload. Compared with image fields
                                // it has no aspectratio, datasource, datasourcetext or Use*Image
                                // arguments.
                                if (node["Id"].InnerText.ToString().ToLower().Trim() == pstrfieldId.ToLower().Trim())
                                {
                                    // Line overload: the template name plus thirteen element
                                    // texts, with null for any element the field lacks.
                                    fieldPropertiedList.Add(new clsTemplateLabelXmlwork(pstrTemplateName,
                                            node["Id"] != null ? node["Id"].InnerText.ToString() : null,
                                            node["fieldtype"] != null ? node["fieldtype"].InnerText.ToString() : null,
                                            node["fieldname"] != null ? node["fieldname"].InnerText.ToString() : null,
                                            node["imgpath"] != null ? node["imgpath"].InnerText.ToString() : null,
                                            node["resizeimgpath"] != null ? node["resizeimgpath"].InnerText.ToString() : null,
                                            node["orientation"] != null ? node["orientation"].InnerText.ToString() : null,
                                            node["imgwidth"] != null ? node["imgwidth"].InnerText.ToString() : null,
                                            node["imgheight"] != null ? node["imgheight"].InnerText.ToString() : null,
                                            node["xposition"] != null ? node["xposition"].InnerText.ToString() : null,
                                            node["yposition"] != null ? node["yposition"].InnerText.ToString() : null,
                                            node["xoriginalposition"] != null ? node["xoriginalposition"].InnerText.ToString() : null,
                                            node["yoriginalposition"] != null ? node["yoriginalposition"].InnerText.ToString() : null,
                                            node["imagestring"] != null ? node["imagestring"].InnerText.ToString() : null
                                            ));
                                }
                                else if (string.IsNullOrWhiteSpace(pstrfieldId))
                                {
                                    // Same line property set as above, used for every line field
                                    // when no id was requested.
                                    fieldPropertiedList.Add(new clsTemplateLabelXmlwork(pstrTemplateName,
                                            node["Id"] != null ? node["Id"].InnerText.ToString() : null,
                                            node["fieldtype"] != null ? node["fieldtype"].InnerText.ToString() : null,
                                            node["fieldname"] != null ? node["fieldname"].InnerText.ToString() : null,
                                            node["imgpath"] != null ? node["imgpath"].InnerText.ToString() : null,
                                            node["resizeimgpath"] != null ? node["resizeimgpath"].InnerText.ToString() : null,
                                            node["orientation"] != null ? node["orientation"].InnerText.ToString() : null,
                                            node["imgwidth"] != null ? node["imgwidth"].InnerText.ToString() : null,
                                            node["imgheight"] != null ? node["imgheight"].InnerText.ToString() : null,
                                            node["xposition"] != null ? node["xposition"].InnerText.ToString() : null,
                                            node["yposition"] != null ? node["yposition"].InnerText.ToString() : null,
                                            node["xoriginalposition"] != null ? node["xoriginalposition"].InnerText.ToString() : null,
                                            node["yoriginalposition"] != null ? node["yoriginalposition"].InnerText.ToString() : null,
                                            node["imagestring"] != null ? node["imagestring"].InnerText.ToString() : null
                                            ));
                                }
                            }
                            else
                            {
                                // Every other fieldtype falls here and uses the text and barcode
                                // property set: data source, test data, barcode options, font,
                                // alignment and positions.
                                if (node["Id"].InnerText.ToString().ToLower().Trim() == pstrfieldId.ToLower().Trim())
                                {
                                    // The template name plus twenty-six element texts. These
                                    // include fontsize, delimiter, barcodestring and the alignment
                                    // elements, none of which the image or line overloads read.
                                    fieldPropertiedList.Add(new clsTemplateLabelXmlwork(pstrTemplateName,
                                            node["Id"] != null ? node["Id"].InnerText.ToString() : null,
                                            node["fieldtype"] != null ? node["fieldtype"].InnerText.ToString() : null,
                                            node["fieldname"] != null ? node["fieldname"].InnerText.ToString() : null,
                                            node["datasource"] != null ? node["datasource"].InnerText.ToString() : null,
                                            node["datasourcetext"] != null ? node["datasourcetext"].InnerText.ToString() : null,
                                            node["testdata"] != null ? node["testdata"].InnerText.ToString() : null,
                                            node["barcodetype"] != null ? node["barcodetype"].InnerText.ToString() : null,
                                            node["wordwrap"] != null ? node["wordwrap"].InnerText.ToString() : null,
                                            node["linebreak"] != null ? node["linebreak"].InnerText.ToString() : null,
                                            node["orientation"] != null ? node["orientation"].InnerText.ToString() : null,
                                            node["imgwidth"] != null ? node["imgwidth"].InnerText.ToString() : null,
                                            node["imgheight"] != null ? node["imgheight"].InnerText.ToString() : null,
                                            node["imgnewwidth"] != null ? node["imgnewwidth"].InnerText.ToString() : null,
                                            node["xposition"] != null ? node["xposition"].InnerText.ToString() : null,
                                            node["yposition"] != null ? node["yposition"].InnerText.ToString() : null,
                                            node["fontsize"] != null ? node["fontsize"].InnerText.ToString() : null,
                                            node["delimiter"] != null ? node["delimiter"].InnerText.ToString() : null,
                                            node["xoriginalposition"] != null ? node["xoriginalposition"].InnerText.ToString() : null,
                                            node["yoriginalposition"] != null ? node["yoriginalposition"].InnerText.ToString() : null,
                                            node["barcodestring"] != null ? node["barcodestring"].InnerText.ToString() : null,
                                            node["barcharvisible"] != null ? node["barcharvisible"].InnerText.ToString() : null,
                                            node["DataCharView"] != null ? node["DataCharView"].InnerText.ToString() : null,
                                            node["DataCharAlign"] != null ? node["DataCharAlign"].InnerText.ToString() : null,
                                            node["fontbold"] != null ? node["fontbold"].InnerText.ToString() : null,
                                            node["textalign"] != null ? node["textalign"].InnerText.ToString() : null,
                                            node["LabelAlign"] != null ? node["LabelAlign"].InnerText.ToString() : null
                                            ));
                                }
                                else if (string.IsNullOrWhiteSpace(pstrfieldId))
                                {
                                    // Same property set as above, used for every remaining field
                                    // when no id was requested.
                                    fieldPropertiedList.Add(new clsTemplateLabelXmlwork(pstrTemplateName,
                                            node["Id"] != null ? node["Id"].InnerText.ToString() : null,
                                            node["fieldtype"] != null ? node["fieldtype"].InnerText.ToString() : null,
                                            node["fieldname"] != null ? node["fieldname"].InnerText.ToString() : null,
                                            node["datasource"] != null ? node["datasource"].InnerText.ToString() : null,
                                            node["datasourcetext"] != null ? node["datasourcetext"].InnerText.ToString() : null,
                                            node["testdata"] != null ? node["testdata"].InnerText.ToString() : null,
                                            node["barcodetype"] != null ? node["barcodetype"].InnerText.ToString() : null,
                                            node["wordwrap"] != null ? node["wordwrap"].InnerText.ToString() : null,
                                            node["linebreak"] != null ? node["linebreak"].InnerText.ToString() : null,
                                            node["orientation"] != null ? node["orientation"].InnerText.ToString() : null,
                                            node["imgwidth"] != null ? node["imgwidth"].InnerText.ToString() : null,
                                            node["imgheight"] != null ? node["imgheight"].InnerText.ToString() : null,
                                            node["imgnewwidth"] != null ? node["imgnewwidth"].InnerText.ToString() : null,
                                            node["xposition"] != null ? node["xposition"].InnerText.ToString() : null,
                                            node["yposition"] != null ? node["yposition"].InnerText.ToString() : null,
                                            node["fontsize"] != null ? node["fontsize"].InnerText.ToString() : null,
                                            node["delimiter"] != null ? node["delimiter"].InnerText.ToString() : null,
                                            node["xoriginalposition"] != null ? node["xoriginalposition"].InnerText.ToString() : null,
                                            node["yoriginalposition"] != null ? node["yoriginalposition"].InnerText.ToString() : null,
                                            node["barcodestring"] != null ? node["barcodestring"].InnerText.ToString() : null,
                                            node["barcharvisible"] != null ? node["barcharvisible"].InnerText.ToString() : null,
                                            node["DataCharView"] != null ? node["DataCharView"].InnerText.ToString() : null,
                                            node["DataCharAlign"] != null ? node["DataCharAlign"].InnerText.ToString() : null,
                                            node["fontbold"] != null ? node["fontbold"].InnerText.ToString() : null,
                                            node["textalign"] != null ? node["textalign"].InnerText.ToString() : null,
                                            node["LabelAlign"] != null ? node["LabelAlign"].InnerText.ToString() : null
                                            ));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // The list holds results in document order. It may be partial if an exception stopped
            // the loop part way through.
            return fieldPropertiedList;
        }
        /// <summary>
        /// Works the same way as GetFieldPropertiesLists but reads from a fixed TemplateImageslist
        /// folder under %appdata%. It also reads six more elements for fields that are neither
        /// image nor line. The matching rules, the behaviour for an empty id, and the swallowed
        /// exceptions are the same.
        /// </summary>
        public List<clsTemplateLabelXmlwork> GetFieldPropertiesList(string pstrTemplateName, string pstrfieldId)
        {
            string templatefilepath = lobjQBConfiguration.GetLabelConfigSettings("groupOrderdate");
            List<clsTemplateLabelXmlwork> fieldPropertiedList = new List<clsTemplateLabelXmlwork>();
            // The path is built from the fixed folder, not from the configured setting read on the
            // line above. For example, a template named "Box" resolves to the expanded form of
            // %appdata%\QuickBooks Label Connector\TemplateImageslist\Box.xml.
            string strfilename = Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\TemplateImageslist" + "\\" + pstrTemplateName + ".xml");
            XmlDocument xdoc = new XmlDocument();
            try
            {
                xdoc.Load(strfilename);
                // Only the presence of a template element with a templatename attribute is checked
                // here. Fields are then collected from anywhere in the document.
                XmlElement root = (XmlElement)xdoc.SelectSingleNode("/QuickBooks/template[@templatename]");
                if (root != null)
                {
                    XmlNodeList nodeList = xdoc.SelectNodes(".//field");
                    foreach (XmlNode node in nodeList)
                    {
                        if (node != null)
                        {
                            // The dispatch on fieldtype is case-insensitive and trimmed, as in
                            // GetFieldPropertiesLists. A field with no fieldtype element ends the
                            // scan through the catch.
                            if (node["fieldtype"].InnerText.ToString().ToLower().Trim() == "image")
                            {
                                // The requested id is compared with the Id element text, both
                                // lower-cased and trimmed.
                                if (node["Id"].InnerText.ToString().ToLower().Trim() == pstrfieldId.ToLower().Trim())
                                {
                                    // Image overload with the same nineteen element texts, in the
                                    // same order, as GetFieldPropertiesLists uses.
                                    fieldPropertiedList.Add(new clsTemplateLabelXmlwork(pstrTemplateName,
                                            node["Id"] != null ? node["Id"].InnerText.ToString() : null,
                                            node["fieldtype"] != null ? node["fieldtype"].InnerText.ToString() : null,
                                            node["fieldname"] != null ? node["fieldname"].InnerText.ToString() : null,
                                            node["imgpath"] != null ? node["imgpath"].InnerText.ToString() : null,
                                            node["resizeimgpath"] != null ? node["resizeimgpath"].InnerText.ToString() : null,
                                            node["aspectratio"] != null ? node["aspectratio"].InnerText.ToString() : null,
                                            node["orientation"] != null ? node["orientation"].InnerText.ToString() : null,
                                            node["imgwidth"] != null ? node["imgwidth"].InnerText.ToString() : null,
                                            node["imgheight"] != null ? node["imgheight"].InnerText.ToString() : null,
                                            node["xposition"] != null ? node["xposition"].InnerText.ToString() : null,
                                            node["yposition"] != null ? node["yposition"].InnerText.ToString() : null,
                                            node["xoriginalposition"] != null ? node["xoriginalposition"].InnerText.ToString() : null,
                                            node["yoriginalposition"] != null ? node["yoriginalposition"].InnerText.ToString() : null,
                                            node["imagestring"] != null ? node["imagestring"].InnerText.ToString() : null,
                                            node["datasource"] != null ? node["datasource"].InnerText.ToString() : null,
                                            node["datasourcetext"] != null ? node["datasourcetext"].InnerText.ToString() : null,
                                            node["UseFixedImage"] != null ? node["UseFixedImage"].InnerText.ToString() : null,
                                            node["UseVariableImage"] != null ? node["UseVariableImage"].InnerText.ToString() : null,
                                            node["UseDynamicImage"] != null ? node["UseDynamicImage"].InnerText.ToString() : null
                                            ));
                                }
                                else if (string.IsNullOrWhiteSpace(pstrfieldId))
                                {
                                    // Every image field is taken when the requested id is empty or
                                    // whitespace.
                                    fieldPropertiedList.Add(new clsTemplateLabelXmlwork(pstrTemplateName,
                                            node["Id"] != null ? node["Id"].InnerText.ToString() : null,
                                            node["fieldtype"] != null ? node["fieldtype"].InnerText.ToString() : null,
                                            node["fieldname"] != null ? node["fieldname"].InnerText.ToString() : null,
                                            node["imgpath"] != null ? node["imgpath"].InnerText.ToString() : null,
                                            node["resizeimgpath"] != null ? node["resizeimgpath"].InnerText.ToString() : null,
                                            node["aspectratio"] != null ? node["aspectratio"].InnerText.ToString() : null,
                                            node["orientation"] != null ? node["orientation"].InnerText.ToString() : null,
                                            node["imgwidth"] != null ? node["imgwidth"].InnerText.ToString() : null,
                                            node["imgheight"] != null ? node["imgheight"].InnerText.ToString() : null,
                                            node["xposition"] != null ? node["xposition"].InnerText.ToString() : null,
                                            node["yposition"] != null ? node["yposition"].InnerText.ToString() : null,
                                            node["xoriginalposition"] != null ? node["xoriginalposition"].InnerText.ToString() : null,
                                            node["yoriginalposition"] != null ? node["yoriginalposition"].InnerText.ToString() : null,
                                            node["imagestring"] != null ? node["imagestring"].InnerText.ToString() : null,
                                            node["datasource"] != null ? node["datasource"].InnerText.ToString() : null,
                                            node["datasourcetext"] != null ? node["datasourcetext"].InnerText.ToString() : null,
                                            node["UseFixedImage"] != null ? node["UseFixedImage"].InnerText.ToString() : null,
                                            node["UseVariableImage"] != null ? node["UseVariableImage"].InnerText.ToString() : null,
                                            node["UseDynamicImage"] != null ? node["UseDynamicImage"].InnerText.ToString() : null
                                            ));
                                }
                            }
                            else if (node["fieldtype"].InnerText.ToString().ToLower().Trim() == "line")
                            {
                                // Line fields use the thirteen-element overload, with no
                                // datasource or Use*Image values.
                                if (node["Id"].InnerText.ToString().ToLower().Trim() == pstrfieldId.ToLower().Trim())
                                {
                                    // Each absent element becomes a null argument rather than an
                                    // empty string.
                                    fieldPropertiedList.Add(new clsTemplateLabelXmlwork(pstrTemplateName,
                                            node["Id"] != null ? node["Id"].InnerText.ToString() : null,
                                            node["fieldtype"] != null ? node["fieldtype"].InnerText.ToString() : null,
                                            node["fieldname"] != null ? node["fieldname"].InnerText.ToString() : null,
                                            node["imgpath"] != null ? node["imgpath"].InnerText.ToString() : null,
                                            node["resizeimgpath"] != null ? node["resizeimgpath"].InnerText.ToString() : null,
                                            node["orientation"] != null ? node["orientation"].InnerText.ToString() : null,
                                            node["imgwidth"] != null ? node["imgwidth"].InnerText.ToString() : null,
                                            node["imgheight"] != null ? node["imgheight"].InnerText.ToString() : null,
                                            node["xposition"] != null ? node["xposition"].InnerText.ToString() : null,
                                            node["yposition"] != null ? node["yposition"].InnerText.ToString() : null,
                                            node["xoriginalposition"] != null ? node["xoriginalposition"].InnerText.ToString() : null,
                                            node["yoriginalposition"] != null ? node["yoriginalposition"].InnerText.ToString() : null,
                                            node["imagestring"] != null ? node["imagestring"].InnerText.ToString() : null
                                            ));
                                }
                                else if (string.IsNullOrWhiteSpace(pstrfieldId))
                                {
                                    // Every line field is taken when no id was requested.
                                    fieldPropertiedList.Add(new clsTemplateLabelXmlwork(pstrTemplateName,
                                            node["Id"] != null ? node["Id"].InnerText.ToString() : null,
                                            node["fieldtype"] != null ? node["fieldtype"].InnerText.ToString() : null,
                                            node["fieldname"] != null ? node["fieldname"].InnerText.ToString() : null,
                                            node["imgpath"] != null ? node["imgpath"].InnerText.ToString() : null,
                                            node["resizeimgpath"] != null ? node["resizeimgpath"].InnerText.ToString() : null,
                                            node["orientation"] != null ? node["orientation"].InnerText.ToString() : null,
                                            node["imgwidth"] != null ? node["imgwidth"].InnerText.ToString() : null,
                                            node["imgheight"] != null ? node["imgheight"].InnerText.ToString() : null,
                                            node["xposition"] != null ? node["xposition"].InnerText.ToString() : null,
                                            node["yposition"] != null ? node["yposition"].InnerText.ToString() : null,
                                            node["xoriginalposition"] != null ? node["xoriginalposition"].InnerText.ToString() : null,
                                            node["yoriginalposition"] != null ? node["yoriginalposition"].InnerText.ToString() : null,
                                            node["imagestring"] != null ? node["imagestring"].InnerText.ToString() : null
                                            ));
                                }
                            }
                            else
                            {
                                // Every fieldtype other than image or line falls here.
                                if (node["Id"].InnerText.ToString().ToLower().Trim() == pstrfieldId.ToLower().Trim())
                                {
                                    // This call passes the twenty-six text and barcode elements
                                    // plus FontType, OtherPrintQty, TrimTextValue, TrimSelection,
                                    // TrimTextValue1 and FontColor. That totals thirty-two element
                                    // texts after the template name, so it selects a longer
                                    // constructor than the matching branch in
                                    // GetFieldPropertiesLists does.
                                    fieldPropertiedList.Add(new clsTemplateLabelXmlwork(pstrTemplateName,
                                            node["Id"] != null ? node["Id"].InnerText.ToString() : null,
                                            node["fieldtype"] != null ? node["fieldtype"].InnerText.ToString() : null,
                                            node["fieldname"] != null ? node["fieldname"].InnerText.ToString() : null,
                                            node["datasource"] != null ? node["datasource"].InnerText.ToString() : null,
                                            node["datasourcetext"] != null ? node["datasourcetext"].InnerText.ToString() : null,
                                            node["testdata"] != null ? node["testdata"].InnerText.ToString() : null,
                                            node["barcodetype"] != null ? node["barcodetype"].InnerText.ToString() : null,
                                            node["wordwrap"] != null ? node["wordwrap"].InnerText.ToString() : null,
                                            node["linebreak"] != null ? node["linebreak"].InnerText.ToString() : null,
                                            node["orientation"] != null ? node["orientation"].InnerText.ToString() : null,
                                            node["imgwidth"] != null ? node["imgwidth"].InnerText.ToString() : null,
                                            node["imgheight"] != null ? node["imgheight"].InnerText.ToString() : null,
                                            node["imgnewwidth"] != null ? node["imgnewwidth"].InnerText.ToString() : null,
                                            node["xposition"] != null ? node["xposition"].InnerText.ToString() : null,
                                            node["yposition"] != null ? node["yposition"].InnerText.ToString() : null,
                                            node["fontsize"] != null ? node["fontsize"].InnerText.ToString() : null,
                                            node["delimiter"] != null ? node["delimiter"].InnerText.ToString() : null,
                                            node["xoriginalposition"] != null ? node["xoriginalposition"].InnerText.ToString() : null,
                                            node["yoriginalposition"] != null ? node["yoriginalposition"].InnerText.ToString() : null,
                                            node["barcodestring"] != null ? node["barcodestring"].InnerText.ToString() : null,
                                            node["barcharvisible"] != null ? node["barcharvisible"].InnerText.ToString() : null,
                                            node["DataCharView"] != null ? node["DataCharView"].InnerText.ToString() : null,
                                            node["DataCharAlign"] != null ? node["DataCharAlign"].InnerText.ToString() : null,
                                            node["fontbold"] != null ? node["fontbold"].InnerText.ToString() : null,
                                            node["textalign"] != null ? node["textalign"].InnerText.ToString() : null,
                                            node["LabelAlign"] != null ? node["LabelAlign"].InnerText.ToString() : null,
                                            node["FontType"] != null ? node["FontType"].InnerText.ToString() : null,
                                            node["OtherPrintQty"] != null ? node["OtherPrintQty"].InnerText.ToString() : null,
                                            node["TrimTextValue"] != null ? node["TrimTextValue"].InnerText.ToString() : null,
                                            node["TrimSelection"] != null ? node["TrimSelection"].InnerText.ToString() : null,
                                            node["TrimTextValue1"] != null ? node["TrimTextValue1"].InnerText.ToString() : null,
                                            node["FontColor"] != null ? node["FontColor"].InnerText.ToString() : null
                                            ));
                                }
                                else if (string.IsNullOrWhiteSpace(pstrfieldId))
                                {
                                    // The same thirty-two-element property set, taken for every
                                    // remaining field when no id was requested.
                                    fieldPropertiedList.Add(new clsTemplateLabelXmlwork(pstrTemplateName,
                                            node["Id"] != null ? node["Id"].InnerText.ToString() : null,
                                            node["fieldtype"] != null ? node["fieldtype"].InnerText.ToString() : null,
                                            node["fieldname"] != null ? node["fieldname"].InnerText.ToString() : null,
                                            node["datasource"] != null ? node["datasource"].InnerText.ToString() : null,
                                            node["datasourcetext"] != null ? node["datasourcetext"].InnerText.ToString() : null,
                                            node["testdata"] != null ? node["testdata"].InnerText.ToString() : null,
                                            node["barcodetype"] != null ? node["barcodetype"].InnerText.ToString() : null,
                                            node["wordwrap"] != null ? node["wordwrap"].InnerText.ToString() : null,
                                            node["linebreak"] != null ? node["linebreak"].InnerText.ToString() : null,
                                            node["orientation"] != null ? node["orientation"].InnerText.ToString() : null,
                                            node["imgwidth"] != null ? node["imgwidth"].InnerText.ToString() : null,
                                            node["imgheight"] != null ? node["imgheight"].InnerText.ToString() : null,
                                            node["imgnewwidth"] != null ? node["imgnewwidth"].InnerText.ToString() : null,
                                            node["xposition"] != null ? node["xposition"].InnerText.ToString() : null,
                                            node["yposition"] != null ? node["yposition"].InnerText.ToString() : null,
                                            node["fontsize"] != null ? node["fontsize"].InnerText.ToString() : null,
                                            node["delimiter"] != null ? node["delimiter"].InnerText.ToString() : null,
                                            node["xoriginalposition"] != null ? node["xoriginalposition"].InnerText.ToString() : null,
                                            node["yoriginalposition"] != null ? node["yoriginalposition"].InnerText.ToString() : null,
                                            node["barcodestring"] != null ? node["barcodestring"].InnerText.ToString() : null,
                                            node["barcharvisible"] != null ? node["barcharvisible"].InnerText.ToString() : null,
                                            node["DataCharView"] != null ? node["DataCharView"].InnerText.ToString() : null,
                                            node["DataCharAlign"] != null ? node["DataCharAlign"].InnerText.ToString() : null,
                                            node["fontbold"] != null ? node["fontbold"].InnerText.ToString() : null,
                                            node["textalign"] != null ? node["textalign"].InnerText.ToString() : null,
                                            node["LabelAlign"] != null ? node["LabelAlign"].InnerText.ToString() : null,
                                            node["FontType"] != null ? node["FontType"].InnerText.ToString() : null,
                                            node["OtherPrintQty"] != null ? node["OtherPrintQty"].InnerText.ToString() : null,
                                            node["TrimTextValue"] != null ? node["TrimTextValue"].InnerText.ToString() : null,
                                            node["TrimSelection"] != null ? node["TrimSelection"].InnerText.ToString() : null,
                                            node["TrimTextValue1"] != null ? node["TrimTextValue1"].InnerText.ToString() : null,
                                            node["FontColor"] != null ? node["FontColor"].InnerText.ToString() : null
                                            ));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // The result is empty when the file is missing or has no template element with a
            // templatename attribute.
            return fieldPropertiedList;
        }
        /// <summary>
        /// Opens the TemplateImageslist file named by pstrTemplateName and sets the templatename
        /// attribute of each /QuickBooks/template element to that same name. It returns true if at
        /// least one such attribute existed. An XmlException while loading returns false before
        /// anything is saved. Other exceptions, such as a missing file, are not caught and reach
        /// the caller.
        /// </summary>
        public bool UpdateTemplateAttribute(string pstrTemplateName)
        {
            bool returnvalue = false;
            string previoustemplatename = string.Empty;
                // The file chosen and the new attribute value both come from pstrTemplateName, so
                // the attribute ends up matching the file name.
                string strfilename = Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\TemplateImageslist" + "\\" + pstrTemplateName + ".xml");
            XmlDocument xdoc = new XmlDocument();
            try
            {
                xdoc.Load(strfilename);
                // The absolute path only matches template elements that are direct children of a
                // QuickBooks root.
                XmlNodeList nodeList = xdoc.SelectNodes("/QuickBooks/template");
                foreach (XmlNode tempnode in nodeList)
                {
                    XmlAttribute atributename = tempnode.Attributes["templatename"];
                    // Template elements that have no templatename attribute are left as they are
                    // and do not set the return flag.
                    if (atributename != null)
                    {
                        previoustemplatename = atributename.Value;
                        atributename.Value = pstrTemplateName;
                        // The flag stays true once any attribute has been rewritten. With two
                        // template elements, one of which has the attribute, the method returns
                        // true.
                        returnvalue = true;
                    }
                }
            }
            catch (XmlException)
            {
                returnvalue = false;
                return returnvalue;
            }
            // The document is saved back over the same file whenever it loaded. This happens even
            // when no attribute was changed and the method returns false.
            xdoc.Save(strfilename);
            return returnvalue;
        }
        //Set customitem field
        public void ItemFieldList(List<QuickBooksField> customitemQuickBooksField, string pstrfilepath)
        {
            // Adds a CustomItemFields element holding one child per QuickBooksField to the root
            // element of the file at pstrfilepath, then saves the file. Each child's name is a
            // sanitised form of the field name and its text is the trimmed original name. Any
            // exception stops the method before Save, so the file on disk is left unchanged.
            XmlDocument xmldoc = new XmlDocument();
            string strCustomItemFieldName = string.Empty;
            try
            {
                xmldoc.Load(pstrfilepath);
                string nodeLevel = string.Empty;
                // The container is created even when the list is null. In that case an empty
                // CustomItemFields element is still appended and saved.
                XmlNode customeItemNode = xmldoc.CreateNode(XmlNodeType.Element, "CustomItemFields", null);
                if (customitemQuickBooksField != null)
                {
                    foreach (QuickBooksField QBfield in customitemQuickBooksField)
                    {
                        // The element name keeps only ASCII letters, digits, underscore and dot,
                        // and then has whitespace and "/" removed. For example, "Color/Size 2"
                        // becomes "ColorSize2". A name that starts with a digit or ends up empty
                        // is not a valid XML name, so CreateElement throws and nothing is saved.
                        XmlNode cutsItemFieldNode = xmldoc.CreateElement((Regex.Replace(RemoveSpecialCharacters(QBfield.ItemFieldName.ToString()), @"\s+", "").Replace("/", "")));
                        // The text keeps the original spelling, spaces and punctuation, trimmed.
                        // GetItemFieldListfromxml later reads it back paired with the sanitised
                        // element name.
                        cutsItemFieldNode.InnerText = QBfield.ItemFieldName.ToString().Trim();
                        customeItemNode.AppendChild(cutsItemFieldNode);
                    }
                }
                // Each call appends another CustomItemFields block. Deletecustomfieldxmlnode
                // removes all existing blocks, so calling it first leaves only one.
                xmldoc.DocumentElement.AppendChild(customeItemNode);
                xmldoc.Save(pstrfilepath);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Removes every run of characters that are not ASCII letters, digits, underscore or dot.
        /// For example, "Part #1 (A)" becomes "Part1A". Accented and other non-ASCII letters are
        /// removed as well.
        /// </summary>
        public String RemoveSpecialCharacters(String str)
        {
            return Regex.Replace(str, "[^a-zA-Z0-9_.]+", "", RegexOptions.Compiled);
        }
        /// <summary>
        /// Removes the first field under /QuickBooks/template whose Id text equals
        /// searchconditionAttributevalue, then saves the file back to the same path. The comparison
        /// is exact, case-sensitive and untrimmed, unlike the id matching in the field-properties
        /// readers. Exceptions from Load and Save are not caught.
        /// </summary>
        public void DeletePropertiesField(string path, string searchconditionAttributevalue)
        {
            XmlDocument xdoc = new XmlDocument();
            xdoc.Load(path);
            XmlElement root = null;
            // Only field elements that are direct children of a template under the QuickBooks root
            // are searched. Fields missing an Id element are skipped.
            foreach (XmlNode fieldNode in xdoc.SelectNodes("/QuickBooks/template/field"))
            {
                if (fieldNode["Id"] != null && fieldNode["Id"].InnerText == searchconditionAttributevalue)
                {
                    root = (XmlElement)fieldNode;
                    // Only the first matching field is removed. Later fields with the same Id stay
                    // in the file.
                    break;
                }
            }
            try
            {
                if (root != null)
                    root.ParentNode.RemoveChild(root);
            }
            catch (XmlException)
            {
            }
            // The file is rewritten even when no field matched, so its content is re-serialised
            // unchanged.
            xdoc.Save(path);
        }
        //Now here delete xmlnode
        public void Deletecustomfieldxmlnode(string pstrfilepath)
        {
            // Removes every CustomItemFields element that is a direct child of a QuickBooks
            // element and saves the file. Any exception is swallowed and the file is then not
            // saved.
            XmlDocument xmldoc = new XmlDocument();
            try
            {
                xmldoc.Load(pstrfilepath);
                // "//QuickBooks" matches a QuickBooks element anywhere in the document.
                // CustomItemFields must be its direct child.
                XmlNodeList itemnodelst = xmldoc.SelectNodes("//QuickBooks/CustomItemFields");
                foreach (XmlNode node in itemnodelst)
                {
                    node.ParentNode.RemoveChild(node);
                }
                // The file is saved after the loop even when nothing was found, so an existing
                // file is rewritten unchanged.
                xmldoc.Save(pstrfilepath);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Streams the file at pstrfilepath with XmlReader and returns a selection list. It starts
        /// with a placeholder entry, followed by one entry for each start element other than
        /// QuickBooks, template and CustomItemFields. Each entry pairs the element name with its
        /// trimmed text, which for blocks written by ItemFieldList maps the sanitised name to the
        /// original field name. Exceptions, such as a missing file or malformed XML, are not
        /// caught.
        /// </summary>
        public List<QuickBooksField> GetItemFieldListfromxml(string pstrfilepath)
        {
            string strLevel = string.Empty;
            string strText = string.Empty;
            string strcurrentTextString = string.Empty;
            List<QuickBooksField> customitemqblist = new List<QuickBooksField>();

            // Ignoring whitespace stops indentation text nodes from being read as content. The
            // Document conformance level requires a single root element.
            XmlReaderSettings setting = new XmlReaderSettings();
            setting.IgnoreWhitespace = true;
            setting.ConformanceLevel = ConformanceLevel.Document;
            // The using block disposes of the reader, which also releases the file handle, even
            // when an exception leaves the loop.
            using (XmlReader reader = XmlReader.Create(pstrfilepath, setting))
            {
                // The placeholder always comes first, so index 0 of the returned list is the
                // prompt entry and real fields start at index 1. Even a file with no other
                // elements returns this single entry.
                customitemqblist.Add(new QuickBooksField("0","---Select field---"));
                while (reader.Read())
                {
                    // we want to read only the start elements of the xml                    
                    if (reader.IsStartElement() || reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // we don't want to read certain node names as they are header names only
                        if (reader.Name.Trim() != "QuickBooks" && reader.Name.Trim() != "template" && reader.Name.Trim() != "CustomItemFields")
                        {
                            // now we read the node name
                            strLevel = reader.Name.ToString().Trim();
                            // burrow to next node, i.e. the node's value
                            strText = reader.ReadString().Trim();
                            // Each entry uses the element name as the first value and its trimmed
                            // text as the second. For a CustomItemFields child named ColorSize2
                            // with text "Color/Size 2", the entry is ("ColorSize2", "Color/Size
                            // 2").
                            customitemqblist.Add(new QuickBooksField(strLevel, strText));
                        }
                    }
                }
            }
            // Entries appear in document order after the placeholder. Elements are not
            // de-duplicated, so two elements with the same name give two entries.
            return customitemqblist;
        }
    }
}
