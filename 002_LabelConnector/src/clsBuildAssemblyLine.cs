/*
 * Queries QuickBooks through the QBXMLRP2 request processor for build assemblies with a given
 * reference number, and turns component lines from the response into clsBuildAssemblyLine objects
 * collected in an ArrayList. Each method builds a BuildAssemblyQueryRq, opens a connection and
 * session, sends it, closes both, then walks every BuildAssemblyRet child by child. GetBALineItem
 * and GetBALine send extra ItemQueryRq requests to fetch descriptions, definition quantities and,
 * in GetBALineItem, custom fields. Header values read earlier in a build are copied onto each
 * component line met later, so element order in the response matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml;
using Interop.QBXMLRP2;

namespace LabelConnector
{
    /// <summary>
    /// Holds one component line of a build assembly plus copies of its build's header values. The
    /// query methods create fresh instances for their results and never read or change the
    /// properties of the instance they are called on.
    /// </summary>
    class clsBuildAssemblyLine
    {
        /// <summary>
        /// Backing field for Item; none of the query methods here assign it.
        /// </summary>
        string _strItem;
        string _strItemDesc;
        string _strQuantity;
        /// <summary>
        /// Backing field for SubItemof; holds the parent path cut from a colon-separated full name,
        /// or an empty string when the name has no colon.
        /// </summary>
        string _strSubItemof;


        #region Property Variables

        /// <summary>
        /// Serial number of Assembly Item
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Expiration Date of Assembly Item
        /// </summary>
        public string AssemblyExpirationDate { get; set; }

        /// <summary>
        /// Lot Number of Assembly Item
        /// </summary>
        public string AssemblyLotNumber { get; set; }

        /// <summary>
        /// Reference Number of Build Assembly
        /// </summary>
        public string AssemblyRefNumber { get; set; }

        /// <summary>
        /// Full name of the assembly item, read from the second child of ItemInventoryAssemblyRef
        /// and copied onto every component line of the same build.
        /// </summary>
        public string AssemblyItemName { get; set; }

        /// <summary>
        /// ListID of the component item, from the first child of the component's ItemRef;
        /// GetBALineItem keeps only lines whose ListID equals its LineItemId argument.
        /// </summary>
        public string LineItemID { get; set; }

        /// <summary>
        /// Full name of the component item from the second child of ItemRef; GetBALineItem also
        /// sends this name in a follow-up item query to collect custom fields.
        /// </summary>
        public string LineItemName { get; set; }

        /// <summary>
        /// Component description from the Desc element; it is set to "0" only when InnerText is
        /// null, otherwise the text is kept as is, empty included.
        /// </summary>
        public string LineItemDesc { get; set; }

        /// <summary>
        /// Component expiration date or dates, reformatted with the format string in
        /// ModGlobal.DataStamp; a comma-separated list stays comma-separated in the same order.
        /// GetBALineItem is the only method that fills it.
        /// </summary>
        public string LineExpirationDate { get; set; }

        /// <summary>
        /// Component lot number, filled only by GetBALineItem; a null InnerText is stored as an
        /// empty string.
        /// </summary>
        public string LineLotNumber { get; set; }

        /// <summary>
        /// In GetBALineItem and GetBALine this is the Quantity that the assembly item's own
        /// definition lists for the component, matched by ListID. GetBALineItems fills it from the
        /// build's QuantityNeeded instead. It stays null when no match is found.
        /// </summary>
        public string QtyOnLabel { get; set; }

        /// <summary>
        /// QuantityNeeded of the component on this build, as raw text; set by GetBALineItem and
        /// GetBALine, not by GetBALineItems.
        /// </summary>
        public string RequiredQty { get; set; }

        /// <summary>
        /// Description of the assembly item, taken from the first SalesDesc element in the item
        /// query response; stays empty if that query fails or has no SalesDesc.
        /// </summary>
        public string AssemblyDesc { get; set; }


        /// <summary>
        /// Site
        /// </summary>
        public string InventorySite { get; set; }

        /// <summary>
        /// Bin
        /// </summary>
        public string Bin { get; set; }
        /// <summary>
        /// Memo of the build, copied onto every component line when the Memo element precedes that
        /// line; GetBALineItems does not set it.
        /// </summary>
        public string Memo { get; set;}


      

        /// <summary>
        /// Item
        /// </summary>
        /// 
        public string Item
        {

            get
            {
                return _strItem;
            }
            set
            {
                _strItem = value;
            }
        }

        /// <summary>
        /// The setter keeps everything before the last colon of a colon-separated full name:
        /// "A:B:C" stores "A:B", and "C" with no colon stores an empty string. The value must not
        /// be null, since IndexOf is called on it directly.
        /// </summary>
        public string SubItemof
        {

            get
            {
                return _strSubItemof;
            }
            set
            {
                _strSubItemof = value.IndexOf(':') > -1 ? value.Substring(0, value.LastIndexOf(':')) : "";
                
            }

        }



        /// <summary>
        /// Desc
        /// </summary>
        public string ItemDesc
        {

            get
            {
                return _strItemDesc;
            }
            set
            {
                _strItemDesc = value;
            }
        }



        /// <summary>
        /// Quantity
        /// </summary>
        public string QuantityOnHand
        {

            get
            {
                return _strQuantity;
            }
            set
            {
                // Holds the raw QuantityOnHand text from the component line; no number parsing or
                // validation happens here.
                _strQuantity = value;
            }
        }


        #endregion
        /// <summary>
        /// Gets the BA Item - Item Id and Description
        /// </summary>
        /// <param name="strRefNumber">Reference Number</param>
        public ArrayList GetBALineItem(string QtyonLabel, string strRefNumber,string LineItemId, string val, out   Dictionary<string, string> ObjCustomfieldExtensions)
        {
            //Create return object
            var lstBALItem = new ArrayList();
            //Create QuickBooks Request
            var doc = new XmlDocument();

            // Custom fields of every matched component item, keyed by normalized field name; the
            // first value seen for a key is kept. It reaches the caller through the out parameter
            // only when parsing completes.
            Dictionary<string, string> dCustomFieldExtensions = new Dictionary<string, string>();

            // The request envelope is an XML declaration, a qbxml processing instruction declaring
            // version 16.0, then QBXML and QBXMLMsgsRq; QuickBooks reads the message version from
            // that instruction.
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", null, null));
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"16.0\""));

            XmlElement qbXML = doc.CreateElement("QBXML");
            doc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = doc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError makes QuickBooks stop at the first failing request in the message set;
            // this set holds a single request.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            #region BuildAssembly Request

            // Filters build assembly transactions by RefNumber; the response may contain more than
            // one BuildAssemblyRet, and each one found is walked below.
            XmlElement buildAssemblyRq = doc.CreateElement("BuildAssemblyQueryRq");
            qbXMLMsgsRq.AppendChild(buildAssemblyRq);
            buildAssemblyRq.SetAttribute("requestID", "0");

            XmlElement eTxnID = doc.CreateElement("RefNumber");
            eTxnID.InnerText = strRefNumber;
            buildAssemblyRq.AppendChild(eTxnID);

            var documentToProcess = doc.OuterXml;
            #endregion

            #region Process QuickBooks Request
            // p is reused for every connection in this method, including the nested item queries,
            // each of which assigns a fresh processor and closes it in its own finally.
            RequestProcessor2 p = null;
            string sessionID = null, strResponse = null;

            try
            {
                p = new RequestProcessor2();
                // Connects under the application name "Label Connector"; an empty file path with
                // qbFileOpenDoNotCare begins a session on the company file QuickBooks currently
                // has open.
                p.OpenConnection(string.Empty, "Label Connector");
                sessionID = p.BeginSession(string.Empty, QBFileMode.qbFileOpenDoNotCare);

                // Any exception in this block is swallowed and strResponse stays null; the LoadXml
                // call below then throws, and that exception reaches the caller through the
                // rethrow at the end of the method.
                strResponse = p.ProcessRequest(sessionID, documentToProcess);
            }
            catch
            {
            }
            finally
            {
                // The session is ended before the connection is closed; the null checks cover a
                // failure at any step of the try, where sessionID or even p may never have been
                // set.
                if (sessionID != null)
                    p.EndSession(sessionID);
                if (p != null)
                    p.CloseConnection();
            }
            #endregion

            // Parsing runs in a try whose catch only rethrows, so any failure in the walk, such as
            // an unparseable expiration date or a missing child node, ends the call with no
            // partial list returned.
            try
            {
                #region Parse BA in QuickBooks Response

                var xmldQueryResult = new XmlDocument();
                xmldQueryResult.LoadXml(strResponse);


                // GetElementsByTagName searches the whole response document, so every
                // BuildAssemblyRet is found regardless of how deeply it is nested.
                var assemblyRetNodeList = xmldQueryResult.GetElementsByTagName("BuildAssemblyRet");
               

                foreach (XmlElement assemblyRetElement in assemblyRetNodeList)
                {
                    // These locals carry the header values of the current build; they are reset
                    // for each BuildAssemblyRet and copied onto each component line created later
                    // within the same build.
                    string strBAObj = string.Empty;
                    string strBAItemName = string.Empty;
                    string strBAItemDesc = string.Empty;
                    string strBAItemSerialNo = string.Empty;
                    string strBAItemExpiryDate = string.Empty;
                    string strBAItemLotNo = string.Empty;
                    string strBAItemQty = string.Empty;
                    string strBAItemMemo = string.Empty;
                    // Children are visited in document order, so header fields reach a component
                    // line only if they appear before that ComponentItemLineRet in the response.
                    foreach (XmlElement fieldNode in assemblyRetElement)
                    {
                        // A new line object is made for every child element, but only the
                        // ComponentItemLineRet branch fills and keeps one; the rest are discarded
                        // unused.
                        var BALItem = new clsBuildAssemblyLine();
                        switch (fieldNode.Name)
                        {
                            case "RefNumber":
                                strBAObj = fieldNode.InnerText;
                                break;
                            case "Memo":
                                strBAItemMemo = fieldNode.InnerText;
                                break;

                            // For the assembly item, a second request fetches its definition so
                            // the code can read its SalesDesc and the Quantity its definition
                            // lists for the requested component.
                            case "ItemInventoryAssemblyRef":
                                {
                                    // Positional read: the second child of the reference element
                                    // is taken as the full name, the first being the ListID.
                                    strBAItemName = fieldNode.ChildNodes[1].InnerText;

                                    var xmld1 = new XmlDocument();


                                    xmld1.AppendChild(xmld1.CreateXmlDeclaration("1.0", null, null));
                                    // The item query declares qbXML version 13.0, unlike the 16.0
                                    // build query above.
                                    xmld1.AppendChild(
                                        xmld1.CreateProcessingInstruction("qbxml", "version=\"13.0\""));
                                    var qbXML1 = xmld1.CreateElement("QBXML");
                                    xmld1.AppendChild(qbXML1);
                                    var qbXMLMsgsRq1 = xmld1.CreateElement("QBXMLMsgsRq");
                                    qbXML1.AppendChild(qbXMLMsgsRq1);
                                    qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");

                                    XmlElement itemQueryRq1 = xmld1.CreateElement("ItemQueryRq");
                                    qbXMLMsgsRq1.AppendChild(itemQueryRq1);
                                    itemQueryRq1.SetAttribute("requestID", "1");
                                    // HtmlEncode escapes markup characters in the name. For
                                    // example, "Nuts & Bolts" becomes "Nuts &amp; Bolts". The
                                    // CDATA wrapper is stripped from the output later, so the
                                    // encoded text is what ends up inside FullName.
                                    string val1 = HttpUtility.HtmlEncode(strBAItemName);


                                    XmlElement fullName1 = xmld1.CreateElement("FullName");
                                    // Putting already-encoded text in a CDATA section stops
                                    // XmlDocument from escaping it a second time; written as plain
                                    // element text, "&amp;" would come out as "&amp;amp;".
                                    var fullNameCDATA1 = xmld1.CreateCDataSection(val1);
                                    fullName1.AppendChild(fullNameCDATA1);
                                    itemQueryRq1.AppendChild(fullName1);

                                    // OwnerID 0 asks QuickBooks to return the item's public custom
                                    // fields as DataExtRet elements together with the item record.
                                    XmlElement ownerID1 = xmld1.CreateElement("OwnerID");
                                    ownerID1.InnerText = "0";
                                    itemQueryRq1.AppendChild(ownerID1);

                                    // The string with the CDATA markers removed, not the
                                    // XmlDocument, is what gets sent, so the name appears as
                                    // ordinary escaped element text.
                                    string str2 = xmld1.OuterXml.Replace("<![CDATA[", "").Replace("]]>", "");

                                    string strBAItemQueryResult = null;
                                    string sessionID4 = null;
                                    // Only COM exceptions from the request processor are swallowed
                                    // here; any other exception propagates to the outer catch and
                                    // is rethrown to the caller.
                                    try
                                    {
                                        p = new RequestProcessor2();
                                        p.OpenConnection(string.Empty, "Label Connector");
                                        sessionID4 = p.BeginSession(string.Empty, QBFileMode.qbFileOpenDoNotCare);
                                        strBAItemQueryResult = p.ProcessRequest(sessionID4, str2);
                                    }
                                    catch (System.Runtime.InteropServices.COMException)
                                    {

                                    }
                                    finally
                                    {
                                        if (sessionID4 != null)
                                            p.EndSession(sessionID4);
                                        if (p != null)
                                            p.CloseConnection();
                                    }
                                    #region Parse BA Response
                                    //Get the Item description
                                    try
                                    {
                                        // The item response is loaded into its own document. Any
                                        // failure while reading the
                                        // description or quantity is ignored, and the fields keep
                                        // their earlier values.
                                        var xmldItemResult = new XmlDocument();
                                        xmldItemResult.LoadXml(strBAItemQueryResult);
                                        // Only the first SalesDesc in the response is used as the
                                        // assembly description.
                                        var nodeList1 = xmldItemResult.GetElementsByTagName("SalesDesc");
                                        if (nodeList1.Count > 0)
                                        {
                                            strBAItemDesc = Convert.ToString(nodeList1[0].InnerText.ToString());
                                        }
                                        // ItemInventoryAssemblyLine elements are the lines of the
                                        // assembly item's definition, each naming a component and
                                        // the quantity per assembly.
                                        var nodeList2 = xmldItemResult.GetElementsByTagName("ItemInventoryAssemblyLine");
                                        if (nodeList2 != null && nodeList2.Count > 0)
                                        {
                                            var lstQBNodes = nodeList2.Cast<XmlNode>().ToList();
                                            // Keeps only definition lines whose XML contains the
                                            // exact text <ListID>id</ListID> for the requested
                                            // component; with LineItemId "80-1", a line whose
                                            // ItemInventoryRef carries ListID "80-1" matches and
                                            // one with "80-12" does not.
                                            var lstQBNodes1 = lstQBNodes.Where(x => x.InnerXml.Contains("<ListID>" + LineItemId + "</ListID>")).AsEnumerable().Select(x => x).ToList();

                                            // If several definition lines match, the Quantity of
                                            // the last one wins, because each match overwrites
                                            // strBAItemQty.
                                            foreach (XmlElement itemInvAssemblyLineTag in lstQBNodes1)
                                            {
                                                foreach (XmlElement itemInvAssemblyLineAttribute in itemInvAssemblyLineTag.ChildNodes)
                                                {
                                                    switch (itemInvAssemblyLineAttribute.Name)
                                                    {
                                                        case "Quantity":
                                                            strBAItemQty = itemInvAssemblyLineAttribute.InnerText;
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                    #endregion
                                }
                                break;
                            case "SerialNumber":
                                strBAItemSerialNo = fieldNode.InnerText;
                                break;
                            case "ExpirationDateForSerialLotNumber":
                                // Expiration text is rewritten with the format string held in
                                // ModGlobal.DataStamp; the literal text "NULL" is treated as no
                                // date and leaves the value empty.
                                if (fieldNode.InnerText != null && fieldNode.InnerText != "NULL")
                                {
                                    // A comma-separated list is split, each piece parsed with
                                    // Convert.ToDateTime under the current culture, reformatted
                                    // and joined back with commas, so two input dates give two
                                    // output dates in the same order.
                                    if (fieldNode.InnerText.Contains(","))
                                    {
                                        var strExpiryDates = fieldNode.InnerText.ToString().Split(',');
                                        var strArry3 = new string[strExpiryDates.Length];
                                        for (int i = 0; i < strExpiryDates.Length; i++)
                                        {
                                            var strStatusSplit = strExpiryDates[i];
                                            // A piece that cannot be parsed throws
                                            // FormatException, which ends the whole call through
                                            // the outer rethrow.
                                            strArry3[i] = Convert.ToDateTime(strStatusSplit).ToString(Convert.ToString(ModGlobal.DataStamp));
                                        }
                                        if (strArry3.Length > 0)
                                        {
                                            strBAItemExpiryDate = string.Join(",", strArry3);
                                        }
                                    }
                                    else
                                    {
                                        strBAItemExpiryDate = Convert.ToDateTime(fieldNode.InnerText).ToString(Convert.ToString(ModGlobal.DataStamp));
                                    }
                                }
                                break;
                            case "LotNumber":
                                strBAItemLotNo = fieldNode.InnerText;
                                break;
                            // Positional match: the first child of the component line is taken as
                            // ItemRef and its first child as the ListID; only a line whose ListID
                            // equals LineItemId is built, and other component lines produce
                            // nothing.
                            case "ComponentItemLineRet":

                                if (fieldNode.ChildNodes[0].ChildNodes[0].InnerText == LineItemId)
                                {
                                    foreach (XmlElement fieldAttribute in fieldNode.ChildNodes)
                                    {
                                        switch (fieldAttribute.Name)
                                        {
                                            case "ItemRef":
                                                BALItem.LineItemID = fieldAttribute.ChildNodes[0].InnerText;
                                                BALItem.LineItemName = fieldAttribute.ChildNodes[1].InnerText;
                                                // The same full name feeds SubItemof, which keeps
                                                // only the parent path before the last colon.
                                                BALItem.SubItemof = fieldAttribute.ChildNodes[1].InnerText;

                                                // A per-component item query fetches the matched
                                                // component's custom fields; it is built the same
                                                // way as the assembly item query above, with the
                                                // same encode, CDATA and unwrap steps.
                                                var doc1 = new XmlDocument();


                                                doc1.AppendChild(doc1.CreateXmlDeclaration("1.0", null, null));
                                                doc1.AppendChild(doc1.CreateProcessingInstruction("qbxml", "version=\"13.0\""));
                                                var qbXML2 = doc1.CreateElement("QBXML");
                                                doc1.AppendChild(qbXML2);
                                                var qbXMLMsgsRq2 = doc1.CreateElement("QBXMLMsgsRq");
                                                qbXML2.AppendChild(qbXMLMsgsRq2);
                                                qbXMLMsgsRq2.SetAttribute("onError", "stopOnError");

                                                XmlElement itemQueryRq = doc1.CreateElement("ItemQueryRq");
                                                qbXMLMsgsRq2.AppendChild(itemQueryRq);
                                                itemQueryRq.SetAttribute("requestID", "1");
                                                // Encoded, wrapped in CDATA and later unwrapped, so
                                                // the name is escaped exactly once in the sent text.
                                                string val2 = HttpUtility.HtmlEncode(BALItem.LineItemName);


                                                XmlElement fullName = doc1.CreateElement("FullName");
                                                var fullNameCDATA = doc1.CreateCDataSection(val2);
                                                fullName.AppendChild(fullNameCDATA);
                                                itemQueryRq.AppendChild(fullName);

                                                XmlElement ownerID = doc1.CreateElement("OwnerID");
                                                ownerID.InnerText = "0";
                                                itemQueryRq.AppendChild(ownerID);

                                                string str2 = doc1.OuterXml.Replace("<![CDATA[", "").Replace("]]>", "");

                                                string strChildItemQueryResult = null;
                                                string sessionID4 = null;
                                                try
                                                {
                                                    // Each matched component opens its own connection
                                                    // and session, so a call makes one build query, one
                                                    // item query per assembly reference and one per
                                                    // matched component line.
                                                    p = new RequestProcessor2();
                                                    p.OpenConnection(string.Empty, "Label Connector");
                                                    sessionID4 = p.BeginSession(string.Empty, QBFileMode.qbFileOpenDoNotCare);
                                                    strChildItemQueryResult = p.ProcessRequest(sessionID4, str2);
                                                }
                                                catch (System.Runtime.InteropServices.COMException)
                                                {

                                                }
                                                finally
                                                {
                                                    if (sessionID4 != null)
                                                        p.EndSession(sessionID4);
                                                    if (p != null)
                                                        p.CloseConnection();
                                                }

                                                try
                                                {

                                                    // The component item's response is loaded into
                                                    // its own document. A parse failure leaves the
                                                    // custom fields gathered so far unchanged.
                                                    var xmldChildItemResult = new XmlDocument();
                                                    xmldChildItemResult.LoadXml(strChildItemQueryResult);
                                                    var nodeList3
                                                              = xmldChildItemResult.GetElementsByTagName("DataExtRet"); 
                                                    // Each DataExtRet is read by position: child 1 is
                                                    // taken as the field name and child 3 as its value.
                                                    foreach (XmlElement dataExtRetTag in nodeList3)
                                                    {
                                                        // The name is upper-cased, trimmed and stripped of
                                                        // spaces, so " Lot Size " becomes "LOTSIZE"; names
                                                        // that differ only in case or spacing collapse into
                                                        // one key.
                                                        var DataExtName
                                                            = dataExtRetTag.ChildNodes[1].InnerText.ToUpper().Trim().Replace(" ", string.Empty);

                                                        var DataExtValue = dataExtRetTag.ChildNodes[3].InnerText == null ? "" : dataExtRetTag.ChildNodes[3].InnerText;
                                                        // First value wins: the dictionary spans all matched
                                                        // component lines of all builds in the response, and
                                                        // a later entry with the same normalized name is
                                                        // ignored.
                                                        if (!dCustomFieldExtensions.ContainsKey(DataExtName))
                                                        {
                                                            dCustomFieldExtensions.Add(DataExtName, DataExtValue);
                                                        }

                                                    }
                                                }
                                                catch (Exception ex)
                                                {

                                                }
                                                break;
                                            // The site is the full name in the second child of
                                            // InventorySiteRef.
                                            case "InventorySiteRef":
                                                BALItem.InventorySite = fieldAttribute.ChildNodes[1].InnerText;
                                                break;
                                            case "InventorySiteLocationRef":
                                                // The location's full name is split on colons and
                                                // the second piece becomes the bin: "Main:Shelf 3"
                                                // gives "Shelf 3", "A:B:C" gives "B", and a name
                                                // with no colon leaves Bin null.
                                                var strBALooc1 = fieldAttribute.ChildNodes[1].InnerText == null ? "" : fieldAttribute.ChildNodes[1].InnerText;


                                                if (strBALooc1.Contains(":"))
                                                {
                                                    string[] arrayBAs = strBALooc1.Split(':');
                                                    BALItem.Bin = arrayBAs[1];
                                                }
                                                break;
                                            // The build's QuantityNeeded goes to RequiredQty;
                                            // QtyOnLabel is filled from the assembly definition
                                            // quantity below.
                                            case "QuantityNeeded":
                                                BALItem.RequiredQty = fieldAttribute.InnerText;
                                                break;
                                            case "QuantityOnHand":
                                                BALItem.QuantityOnHand = fieldAttribute.InnerText;
                                                break;
                                            case "Desc":
                                                BALItem.LineItemDesc = (fieldAttribute.InnerText == null) ? "0" : fieldAttribute.InnerText;
                                                break;
                                            // Same date handling as the header expiration field,
                                            // written to LineExpirationDate; a bad date here also
                                            // aborts the call.
                                            case "ExpirationDateForSerialLotNumber":
                                                if (fieldAttribute.InnerText != null && fieldAttribute.InnerText != "NULL")
                                                {
                                                    if (fieldAttribute.InnerText.Contains(","))
                                                    {
                                                        var strExpiryDates = fieldAttribute.InnerText.ToString().Split(',');
                                                        var strArry3 = new string[strExpiryDates.Length];
                                                        for (int i = 0; i < strExpiryDates.Length; i++)
                                                        {
                                                            var strStatusSplit = strExpiryDates[i];
                                                            strArry3[i] = Convert.ToDateTime(strStatusSplit).ToString(Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        if (strArry3.Length > 0)
                                                        {
                                                            BALItem.LineExpirationDate = string.Join(",", strArry3);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        BALItem.LineExpirationDate = Convert.ToDateTime(fieldAttribute.InnerText).ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                }
                                                break;
                                            case "LotNumber":
                                                BALItem.LineLotNumber = (fieldAttribute.InnerText != null) ? fieldAttribute.InnerText : "";
                                                break;
                                        }

                                    }

                                    // Header values are attached after the component's own fields
                                    // are read; they reflect only header elements already seen in
                                    // this BuildAssemblyRet, and QtyOnLabel gets the definition
                                    // quantity found for the requested component.
                                    BALItem.AssemblyRefNumber = strBAObj;
                                    BALItem.AssemblyItemName = strBAItemName;
                                    BALItem.AssemblyDesc = strBAItemDesc;
                                    BALItem.AssemblyExpirationDate = strBAItemExpiryDate;
                                    BALItem.AssemblyLotNumber = strBAItemLotNo;
                                    BALItem.SerialNumber = strBAItemSerialNo;
                                    BALItem.QtyOnLabel = strBAItemQty;
                                    BALItem.Memo = strBAItemMemo;
                                    lstBALItem.Add(BALItem);
                                }
                                break;
                        }
                    }
                }

                #endregion
                // The out parameter is assigned only on this success path; on failure the caller
                // receives the rethrown exception instead.
                ObjCustomfieldExtensions = dCustomFieldExtensions;
                return lstBALItem;


            }
            catch (Exception)
            {

                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }


        }
        /// <summary>
        /// Lists every component line of the builds matching strRefNumber with IDs, names,
        /// quantities and descriptions only. It makes a single QuickBooks request and no item
        /// lookups, and it stores QuantityNeeded in QtyOnLabel rather than RequiredQty.
        /// </summary>
        public ArrayList GetBALineItems(string strRefNumber)
        {
            //Create return object
            var lstBALItem = new ArrayList();
            //Create QuickBooks Request
            var doc = new XmlDocument();


            doc.AppendChild(doc.CreateXmlDeclaration("1.0", null, null));
            // This build query declares qbXML version 13.0, whereas GetBALineItem and GetBALine
            // use 16.0 for the same request.
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"13.0\""));

            XmlElement qbXML = doc.CreateElement("QBXML");
            doc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = doc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            #region BuildAssembly Request

            XmlElement buildAssemblyRq = doc.CreateElement("BuildAssemblyQueryRq");
            qbXMLMsgsRq.AppendChild(buildAssemblyRq);
            buildAssemblyRq.SetAttribute("requestID", "0");

            XmlElement eTxnID = doc.CreateElement("RefNumber");
            eTxnID.InnerText = strRefNumber;
            buildAssemblyRq.AppendChild(eTxnID);

            var documentToProcess = doc.OuterXml;

            //Process QuickBooks Request
            RequestProcessor2 p = null;
            string sessionID = null, strResponse = null;

            try
            {
                p = new RequestProcessor2();
                p.OpenConnection(string.Empty, "Label Connector");
                sessionID = p.BeginSession(string.Empty, QBFileMode.qbFileOpenDoNotCare);

                // A failed request is swallowed by the empty catch below, leaving strResponse
                // null, so the load in the parsing block throws and the rethrow passes it to the
                // caller.
                strResponse = p.ProcessRequest(sessionID, documentToProcess);
            }
            catch
            {
            }
            finally
            {
                if (sessionID != null)
                    p.EndSession(sessionID);
                if (p != null)
                    p.CloseConnection();
            }
            #endregion

            try
            {

                #region Parse BA in QuickBooks Response

                var xmldQueryResult = new XmlDocument();
                xmldQueryResult.LoadXml(strResponse);


                // Every BuildAssemblyRet in the response is walked, so builds sharing the
                // reference number all contribute lines.
                var assemblyRetNodeList = xmldQueryResult.GetElementsByTagName("BuildAssemblyRet");



                foreach (XmlElement assemblyRetElement in assemblyRetNodeList)
                {
                    string strBAObj = string.Empty;
                    string strBAItem = string.Empty;
                    // Unlike GetBALineItem, every ComponentItemLineRet is kept here, whatever its
                    // item.
                    foreach (XmlElement fieldNode in assemblyRetElement)
                    {
                        var BALItem = new clsBuildAssemblyLine();

                        switch (fieldNode.Name)
                        {
                            case "RefNumber":
                                strBAObj = fieldNode.InnerText;
                                break;



                            case "ItemInventoryAssemblyRef":
                                {

                                    // Only the assembly's full name is read; no description,
                                    // serial number, date, lot or memo is collected in this
                                    // method.
                                    strBAItem = fieldNode.ChildNodes[1].InnerText;


                                    break;
                                }
                            case "ComponentItemLineRet":
                                {
                                    foreach (XmlElement fieldAttribute in fieldNode.ChildNodes)
                                    {
                                        switch (fieldAttribute.Name)
                                        {
                                            case "ItemRef":
                                                {
                                                    BALItem.LineItemID = fieldAttribute.ChildNodes[0].InnerText;
                                                    BALItem.LineItemName = fieldAttribute.ChildNodes[1].InnerText;
                                                    break;
                                                }
                                            case "QuantityNeeded":
                                                // QuantityNeeded is stored in QtyOnLabel here,
                                                // whereas the other two methods store it in
                                                // RequiredQty.
                                                BALItem.QtyOnLabel = fieldAttribute.InnerText;
                                                break;
                                            case "QuantityOnHand":
                                                {
                                                    BALItem.QuantityOnHand = fieldAttribute.InnerText;
                                                    break;
                                                }
                                            case "Desc":
                                                BALItem.LineItemDesc = (fieldAttribute.InnerText == null) ? "0" : fieldAttribute.InnerText;
                                                break;
                                        }
                                    }
                                    // Reference number and assembly name are copied only if their
                                    // elements came before this component line within the build.
                                    BALItem.AssemblyRefNumber = strBAObj;
                                    BALItem.AssemblyItemName = strBAItem;
                                    lstBALItem.Add(BALItem);
                                    break;
                                }
                        }
                    }
                }

                #endregion

                return lstBALItem;

            }
            catch (Exception)
            {

                throw;
            }

        }

        /// <summary>
        /// Gets the Details of BA ie line item id, line item name, serial number, expiration date, QOH, sites, bins, etc
        /// </summary>
        /// <param name="strRefNumber">Reference Number</param>
        public ArrayList GetBALine(string strRefNumber)
        {
            // Maps each component ListID to the Quantity in the assembly item's definition. It is
            // filled while handling ItemInventoryAssemblyRef and read for each
            // ComponentItemLineRet, and it spans every build in the response, so the first
            // quantity seen for a ListID wins.
            Dictionary<string, string> _objBAMap = new Dictionary<string, string>();
            //Create return object
            var lstBALItem = new ArrayList();
             //Create QuickBooks Request
            var doc = new XmlDocument();


            doc.AppendChild(doc.CreateXmlDeclaration("1.0", null, null));
            // Like GetBALineItem, the build query declares qbXML version 16.0.
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"16.0\""));

            XmlElement qbXML = doc.CreateElement("QBXML");
            doc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = doc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            #region BuildAssembly Request

            XmlElement buildAssemblyRq = doc.CreateElement("BuildAssemblyQueryRq");
            qbXMLMsgsRq.AppendChild(buildAssemblyRq);
            buildAssemblyRq.SetAttribute("requestID", "0");

            XmlElement eTxnID = doc.CreateElement("RefNumber");
            eTxnID.InnerText = strRefNumber;
            buildAssemblyRq.AppendChild(eTxnID);

            var documentToProcess = doc.OuterXml;
            #endregion

            #region Process QuickBooks Request
            RequestProcessor2 p = null;
            string sessionID = null, strResponse = null;

            try
            {
                p = new RequestProcessor2();
                p.OpenConnection(string.Empty, "Label Connector");
                sessionID = p.BeginSession(string.Empty, QBFileMode.qbFileOpenDoNotCare);

                strResponse = p.ProcessRequest(sessionID, documentToProcess);
            }
            catch
            {
            }
            finally
            {
                if (sessionID != null)
                    p.EndSession(sessionID);
                if (p != null)
                    p.CloseConnection();
            }
            #endregion

            try
            {
                #region Parse BA in QuickBooks Response
                var xmldQueryResult = new XmlDocument();
                // If the request above failed, strResponse is null and this load throws, ending
                // the call through the rethrow.
                xmldQueryResult.LoadXml(strResponse);


                var assemblyRetNodeList = xmldQueryResult.GetElementsByTagName("BuildAssemblyRet");



                foreach (XmlElement assemblyRetElement in assemblyRetNodeList)
                {
                    string strBAObj = string.Empty;
                    string strBAItemName = string.Empty;
                    string strBAItemDesc = string.Empty;
                    string strBAItemSerialNo = string.Empty;
                    string strBAItemExpiryDate = string.Empty;
                    string strBAItemMemo = string.Empty;
                    foreach (XmlElement fieldNode in assemblyRetElement)
                    {
                        var BALItem = new clsBuildAssemblyLine();
                       
                        switch (fieldNode.Name)
                        {
                            case "RefNumber":
                                strBAObj = fieldNode.InnerText;
                                break;
                            
                            case "Memo":
                                strBAItemMemo = fieldNode.InnerText;
                                break;
                            // Same item query as in GetBALineItem, but here every line of the
                            // assembly definition is recorded in _objBAMap instead of only the one
                            // for a single component.
                            case "ItemInventoryAssemblyRef":
                                {
                                    strBAItemName = fieldNode.ChildNodes[1].InnerText;

                                    var xmld1 = new XmlDocument();


                                    xmld1.AppendChild(xmld1.CreateXmlDeclaration("1.0", null, null));
                                    xmld1.AppendChild(
                                        xmld1.CreateProcessingInstruction("qbxml", "version=\"13.0\""));
                                    var qbXML1 = xmld1.CreateElement("QBXML");
                                    xmld1.AppendChild(qbXML1);
                                    var qbXMLMsgsRq1 = xmld1.CreateElement("QBXMLMsgsRq");
                                    qbXML1.AppendChild(qbXMLMsgsRq1);
                                    qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");

                                    XmlElement itemQueryRq1 = xmld1.CreateElement("ItemQueryRq");
                                    qbXMLMsgsRq1.AppendChild(itemQueryRq1);
                                    itemQueryRq1.SetAttribute("requestID", "1");
                                    // Encoded once and carried through a CDATA section that is
                                    // stripped before sending, as in GetBALineItem.
                                    string val1 = HttpUtility.HtmlEncode(strBAItemName);


                                    XmlElement fullName1 = xmld1.CreateElement("FullName");
                                    var fullNameCDATA1 = xmld1.CreateCDataSection(val1);
                                    fullName1.AppendChild(fullNameCDATA1);
                                    itemQueryRq1.AppendChild(fullName1);

                                    XmlElement ownerID1 = xmld1.CreateElement("OwnerID");
                                    ownerID1.InnerText = "0";
                                    itemQueryRq1.AppendChild(ownerID1);

                                    string str2 = xmld1.OuterXml.Replace("<![CDATA[", "").Replace("]]>", "");

                                    string strBAItemQueryResult = null;
                                    string sessionID4 = null;
                                    try
                                    {
                                        p = new RequestProcessor2();
                                        p.OpenConnection(string.Empty, "Label Connector");
                                        sessionID4 = p.BeginSession(string.Empty, QBFileMode.qbFileOpenDoNotCare);
                                        strBAItemQueryResult = p.ProcessRequest(sessionID4, str2);

                                    
                                    
                                    }
                                    catch (System.Runtime.InteropServices.COMException)
                                    {

                                    }
                                    finally
                                    {
                                        if (sessionID4 != null)
                                            p.EndSession(sessionID4);
                                        if (p != null)
                                            p.CloseConnection();
                                    }
                                    #region Parse BA Response
                                    //Get the Item description
                                    try
                                    {
                                        // The item response is loaded into its own document.
                                        // Failures leave the quantity map empty or partly filled.
                                        var xmldItemResult = new XmlDocument();
                                        xmldItemResult.LoadXml(strBAItemQueryResult);
                                        var nodeList1 = xmldItemResult.GetElementsByTagName("SalesDesc");

                                        if (nodeList1.Count > 0)
                                        {
                                            strBAItemDesc = Convert.ToString(nodeList1[0].InnerText.ToString());
                                        }

                                        var nodeList2 = xmldItemResult.GetElementsByTagName("ItemInventoryAssemblyLine");
                                        if (nodeList2 != null && nodeList2.Count > 0)
                                        {
                                            var lstQBNodes = nodeList2.Cast<XmlNode>().ToList();
                                            // All definition lines are kept; unlike GetBALineItem,
                                            // no ListID filter applies in this method.
                                            var lstQBNodes1 = lstQBNodes.AsEnumerable().Select(x => x).ToList();

                                            foreach (XmlElement itemInvAssemblyLineTag in lstQBNodes1)
                                            {
                                                // Both locals reset for each definition line, and
                                                // Quantity is keyed by the ListID read from
                                                // ItemInventoryRef earlier in the same line, so
                                                // ItemInventoryRef must come before Quantity.
                                                var strItemInventoryRef = string.Empty;
                                                var strBALItemQty = string.Empty;
                                                foreach (XmlElement itemInvAssemblyLineAttribute in itemInvAssemblyLineTag.ChildNodes)
                                                {
                                                    switch (itemInvAssemblyLineAttribute.Name)
                                                    {
                                                        case "ItemInventoryRef":
                                                            // Child 0 of ItemInventoryRef is taken as the
                                                            // ListID, the same value later read from a component
                                                            // line's ItemRef for the lookup.
                                                            strItemInventoryRef = itemInvAssemblyLineAttribute.ChildNodes[0].InnerText;
                                                            break;
                                                        case "Quantity":
                                                            strBALItemQty = itemInvAssemblyLineAttribute.InnerText;
                                                            // When a ListID repeats, within one definition or
                                                            // across builds, the first quantity stays.
                                                            if (!_objBAMap.ContainsKey(strItemInventoryRef))
                                                            {
                                                                _objBAMap.Add(strItemInventoryRef, strBALItemQty);
                                                            }
                                                            break;

                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                    #endregion
                                }
                                break;
                            case "SerialNumber":
                                strBAItemSerialNo = fieldNode.InnerText;
                                break;
                            // Same formatting of the build's expiration date as in GetBALineItem;
                            // the value is stored only at header level, not per component.
                            case "ExpirationDateForSerialLotNumber":
                                if (fieldNode.InnerText != null && fieldNode.InnerText != "NULL")
                                {
                                    if (fieldNode.InnerText.Contains(","))
                                    {
                                        var strExpiryDates = fieldNode.InnerText.ToString().Split(',');
                                        var strArry3 = new string[strExpiryDates.Length];
                                        for (int i = 0; i < strExpiryDates.Length; i++)
                                        {
                                            var strStatusSplit = strExpiryDates[i];
                                            strArry3[i] = Convert.ToDateTime(strStatusSplit).ToString(Convert.ToString(ModGlobal.DataStamp));
                                        }
                                        if (strArry3.Length > 0)
                                        {
                                            strBAItemExpiryDate = string.Join(",", strArry3);
                                        }
                                    }
                                    else
                                    {
                                        strBAItemExpiryDate = Convert.ToDateTime(fieldNode.InnerText).ToString(Convert.ToString(ModGlobal.DataStamp));
                                    }
                                }
                                break;
                            // Every component line is added; lines whose item is missing from
                            // _objBAMap are still added, just without QtyOnLabel.
                            case "ComponentItemLineRet":
                                {
                                    foreach (XmlElement fieldAttribute in fieldNode.ChildNodes)
                                    {

                                        switch (fieldAttribute.Name)
                                        {
                                            case "ItemRef":
                                                {
                                                    BALItem.LineItemID = fieldAttribute.ChildNodes[0].InnerText;
                                                    BALItem.LineItemName = fieldAttribute.ChildNodes[1].InnerText;
                                                    var strQtyofBAItem = string.Empty;
                                                    // On a miss, continue skips the QtyOnLabel
                                                    // assignment and moves on to the next child of the
                                                    // component line; the other fields are still read
                                                    // and the line is still added. Example: with map
                                                    // {"X":"2"}, an ItemRef ListID "X" gives QtyOnLabel
                                                    // "2" and ListID "Y" leaves it null.
                                                    if (!_objBAMap.TryGetValue(BALItem.LineItemID, out strQtyofBAItem))
                                                    {
                                                        continue;
                                                    }
                                                    BALItem.QtyOnLabel = strQtyofBAItem;
                                                    break;
                                                }
                                            case "InventorySiteRef":
                                                BALItem.InventorySite = fieldAttribute.ChildNodes[1].InnerText; 
                                                break;
                                            // The bin is the second colon-separated piece of the
                                            // location's full name, as in GetBALineItem; with no
                                            // colon, Bin stays null.
                                            case "InventorySiteLocationRef":
                                                var strBALooc = fieldAttribute.ChildNodes[1].InnerText == null ? "" : fieldAttribute.ChildNodes[1].InnerText;


                                                if (strBALooc.Contains(":"))
                                                {
                                                    string[] arrayBAs = strBALooc.Split(':');
                                                    BALItem.Bin = arrayBAs[1];
                                                }
                                                break;
                                            // QuantityNeeded from the build goes to RequiredQty,
                                            // keeping it apart from the definition quantity in
                                            // QtyOnLabel.
                                            case "QuantityNeeded":
                                                BALItem.RequiredQty = fieldAttribute.InnerText;
                                                break;
                                            case "QuantityOnHand":
                                                BALItem.QuantityOnHand = fieldAttribute.InnerText;
                                                break;
                                            case "Desc":
                                                BALItem.LineItemDesc = (fieldAttribute.InnerText == null) ? "0" : fieldAttribute.InnerText;
                                                break;
                                        }
                                    }
                                    // Only header values already seen in this build are copied;
                                    // this method has no LotNumber case, so AssemblyLotNumber and
                                    // LineLotNumber stay null.
                                    BALItem.AssemblyRefNumber = strBAObj;
                                    BALItem.AssemblyItemName = strBAItemName;
                                    BALItem.AssemblyDesc = strBAItemDesc;
                                    
                                    BALItem.SerialNumber = strBAItemSerialNo;
                                    BALItem.AssemblyExpirationDate = strBAItemExpiryDate;
                                    BALItem.Memo = strBAItemMemo;


                                    lstBALItem.Add(BALItem);
                                    break;
                                }
                        }
                    }
                }

                #endregion

                // The list may be empty when no build matches or no build has component lines.
                return lstBALItem;

            }
            catch (Exception)
            {

                // Rethrows unchanged, so parse and lookup failures surface to the caller with
                // their original stack trace.
                throw;
            }
        }

    }
}
