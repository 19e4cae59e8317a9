/*
 * Reads build-assembly transactions from QuickBooks by reference number through the qbXML request
 * processor and turns the responses into clsBuildAssembly objects for label printing. Each query
 * method builds its own qbXML request document, opens a connection and session, sends the request,
 * then closes the session before parsing the response. GetMulitipleBA writes each returned record
 * into this instance and collects copies of it. GetbaLine fills one new instance with memo,
 * serial, lot and expiration data. For the assembly item it sends a second item query to get the
 * sales description, and it merges item and transaction custom fields into one dictionary returned
 * through an out parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using LabelConnector;
using System.Xml;
using System.Runtime.InteropServices;
using System.Web;
using Interop.QBXMLRP2;


namespace ALLALIO
{
    /// <summary>
    /// Holds the header fields of one build assembly, plus label-line properties. These are plain
    /// storage, except SubItemof, which derives a parent path from the value assigned.
    /// </summary>
    class clsBuildAssembly

    {
        #region Local Variables
        /// <summary>
        /// Backing fields for the older properties. RefNumber and Refnumber both read and write
        /// _strBuildRefNumber.
        /// </summary>
        private string _strAssemblyItem;
        private string _dtBuildDate;
        private string _strBuildRefNumber;
        private string _strSerialNumber;
        private string _strAssemblyDesc;
        private string _strCurrentDate;
        private string _strSubItemof;
        #endregion


        #region New Properties
        /// <summary>
        /// Auto-properties with no backing logic. In this class only Memo, AssemblyExpirationDate
        /// and AssemblyLotNumber are set, by GetbaLine.
        /// </summary>
        public String Memo { get; set; }
        public String AssemblyExpirationDate { get; set; }
        public String AssemblyLotNumber { get; set; }
        public String LineLotNumber { get; set; }
        public String LineItemName { get; set; }
        public String LineItemDesc { get; set; }
        public String QtyOnLabel { get; set; }
        public String RequiredQty { get; set; }

        #endregion
        /// <summary>
        /// AssemblyDesc
        /// </summary>
        public string AssemblyDesc { get { return _strAssemblyDesc; } set { _strAssemblyDesc = value; } }

        /// <summary>
        /// SubItemof
        /// </summary>
        public string SubItemof
        {
            get { return _strSubItemof; }
            set
            {
                // The value must not be null, since IndexOf is called on it directly.
                if (value.IndexOf(':') > -1)
                {
                    // Keeps everything before the last colon, so "A:B:C" stores "A:B" and "A" (no
                    // colon) stores an empty string.
                    _strSubItemof = value.Substring(0, value.LastIndexOf(':'));
                }
                else
                {
                    _strSubItemof = "";
                }
            }
        }

        /// <summary>
        /// CurrentDate
        /// </summary>
        public string CurrentDate { get { return _strCurrentDate; } set { _strCurrentDate = value; } }
        /// <summary>
        /// SerialNumber of bUild Assembly
        /// </summary>
        public string SerialNumber { get { return _strSerialNumber; } set { _strSerialNumber = value; } }

        /// <summary>
        /// Assembly item name on build assembly
        /// </summary>
        public string FullName { get { return _strAssemblyItem; } set { _strAssemblyItem = value; } }

        /// <summary>
        /// Build Date
        /// </summary>
        public string TxnDate { get { return _dtBuildDate; } set { _dtBuildDate = value; } }

        /// <summary>
        /// assembly refnumber against that build store
        /// </summary>
        public string RefNumber { get { return _strBuildRefNumber; } set { _strBuildRefNumber = value; } }

        /// <summary>
        /// Second spelling of RefNumber over the same field, so assigning either one changes both.
        /// </summary>
        public string Refnumber { get { return _strBuildRefNumber; } set { _strBuildRefNumber = value; } }


        #region Methods
        /// <summary>
        /// Get the build assemblies with the given ref number
        /// </summary>
        /// <returns></returns>
        public ArrayList GetMulitipleBA(String strRefNumber)
        {
            // Collects one shallow copy of this instance per BuildAssemblyRet in the response. All
            // copies are produced by mutating this object, so its fields end up holding the last
            // record's values.
            ArrayList objBuildAssemblyColl = new ArrayList();

            XmlDocument objInputXMLDocumentA = new XmlDocument();


            // The XML declaration and the qbxml processing instruction must come before the root
            // element, and the processing instruction selects qbXML version 16.0 for this request.
            objInputXMLDocumentA.AppendChild(objInputXMLDocumentA.CreateXmlDeclaration("1.0", null, null));
            objInputXMLDocumentA.AppendChild(objInputXMLDocumentA.CreateProcessingInstruction("qbxml", "version=\"16.0\""));
            //CreateElement for the QBXML
            System.Xml.XmlElement objQBXMLElement = objInputXMLDocumentA.CreateElement("QBXML");
            objInputXMLDocumentA.AppendChild(objQBXMLElement);
            System.Xml.XmlElement objQBXMLMsgsRqElement = objInputXMLDocumentA.CreateElement("QBXMLMsgsRq");
            objQBXMLElement.AppendChild(objQBXMLMsgsRqElement);
            // stopOnError tells QuickBooks to stop at the first failing request in the message
            // set. Only one request is sent here.
            objQBXMLMsgsRqElement.SetAttribute("onError", "stopOnError");
            System.Xml.XmlElement objBuildAssemblyQueryRq = objInputXMLDocumentA.CreateElement("BuildAssemblyQueryRq");
            objQBXMLMsgsRqElement.AppendChild(objBuildAssemblyQueryRq);
            //create BuildAssemblyQueryRq Aggregate and fill in field values for it
            objBuildAssemblyQueryRq.SetAttribute("requestID", "0");

            // Filters the query to transactions whose RefNumber matches strRefNumber exactly as
            // passed in.
            XmlElement objRefNumber = objInputXMLDocumentA.CreateElement("RefNumber");
            objRefNumber.InnerText = strRefNumber;
            objBuildAssemblyQueryRq.AppendChild(objRefNumber);

            string strInputXML = objInputXMLDocumentA.OuterXml;

            //create the session and get the response
            Interop.QBXMLRP2.RequestProcessor2 rpA = null;
            string ticketA = null;
            string responseA = null;

            // Each call opens and closes its own connection and session, so nothing is kept open
            // between calls.
            try
            {

                rpA = new Interop.QBXMLRP2.RequestProcessor2();
                rpA.OpenConnection("", "Label Connector");
                // An empty file path with qbFileOpenDoNotCare uses the company file already open
                // in QuickBooks, in whatever mode it is open.
                ticketA = rpA.BeginSession("", Interop.QBXMLRP2.QBFileMode.qbFileOpenDoNotCare);
                responseA = rpA.ProcessRequest(ticketA, strInputXML);

            }

            catch (Exception err)
            { }

            finally
            {
                // EndSession runs only when BeginSession returned a ticket, and it runs before
                // CloseConnection, because a session belongs to the open connection.
                if (ticketA != null)
                {
                    rpA.EndSession(ticketA);
                }
                if (rpA != null)
                {
                    rpA.CloseConnection();
                }
            }

            {
                try
                {
                    XmlDocument objOutputXMLDocument = new XmlDocument();
                    // If the request never produced a response, responseA is still null here, and
                    // LoadXml fails. The catch below rethrows that failure to the caller.
                    objOutputXMLDocument.LoadXml(responseA);

                    // GetElementsByTagName searches the whole response, so every BuildAssemblyRet
                    // at any depth is visited in document order.
                    XmlNodeList objitemRec = objOutputXMLDocument.GetElementsByTagName("BuildAssemblyRet");

                    // Clears the name and reference number so a record lacking those elements does
                    // not inherit them from an earlier call. TxnDate is not cleared.
                    this.FullName = string.Empty;
                    this.RefNumber = string.Empty;
                    foreach (System.Xml.XmlElement objBAElement in objitemRec)
                    {
                        //Build item details. 
                        foreach (System.Xml.XmlElement objChildBAElement in objBAElement)
                        {

                            if (objChildBAElement.Name.Equals("ItemInventoryAssemblyRef"))
                            {
                                XmlNodeList objChild = objChildBAElement.ChildNodes;
                                foreach (System.Xml.XmlElement objEleChild in objChild)
                                {
                                    if (objEleChild.Name.Equals("FullName"))
                                    {
                                        this.FullName = Convert.ToString(objEleChild.InnerText);
                                    }
                                }
                            }

                            if (objChildBAElement.Name.Equals("TxnDate"))
                            {
                                // Parses the QuickBooks date text and re-formats it with the
                                // pattern held in ModGlobal.DataStamp. Text that does not parse as
                                // a date throws, and the catch below passes that on.
                                this.TxnDate = (Convert.ToDateTime(objChildBAElement.InnerText)).ToString(Convert.ToString(ModGlobal.DataStamp));
                            }
                            if (objChildBAElement.Name.Equals("RefNumber"))
                            {
                                this.RefNumber = Convert.ToString(objChildBAElement.InnerText);
                            }
                        }

                        // Every matching BuildAssemblyRet adds a copy of this instance, holding
                        // the values parsed for that record.
                        objBuildAssemblyColl.Add(this.MemberwiseClone());
                    }
                    // With no matching transactions the list is returned empty, and this instance
                    // keeps the empty FullName and RefNumber set above.
                    return objBuildAssemblyColl;
                }
                catch (Exception objEx)
                {
                    // A bare throw rethrows with the original stack trace intact.
                    throw;
                }

            }

        }



        /// <summary>
        /// Returns a list holding exactly one new clsBuildAssembly for BuildRefNumber, and sets
        /// ObjCustomfieldExtensions to the custom-field names and values found on the assembly item
        /// and the transaction. Names are keyed upper-case with spaces removed.
        /// </summary>
        public ArrayList GetbaLine(string BuildRefNumber, out Dictionary<string, string> ObjCustomfieldExtensions)
        {

            ArrayList objBuildAssemblyColl = new ArrayList();
            // A fresh object rather than this instance, so calling this method does not change the
            // caller's fields.
            clsBuildAssembly objBA = new clsBuildAssembly();
            string strFullName = string.Empty;
            string strLotatt1 = string.Empty;
            string strLotatt2 = string.Empty;
            string strresponse = string.Empty;
            // Shared by the item query and the transaction's own DataExtRet elements. The two
            // paths merge into it with different duplicate rules.
            Dictionary<string, string> objDictionary = new Dictionary<string, string>();
            ArrayList objlotAttributes = new ArrayList();


            QBConfiguration objconfig = new QBConfiguration();


            XmlDocument objInputXMLDocument = new XmlDocument();

            objInputXMLDocument.AppendChild(objInputXMLDocument.CreateXmlDeclaration("1.0", null, null));
            objInputXMLDocument.AppendChild(objInputXMLDocument.CreateProcessingInstruction("qbxml", "version=\"16.0\""));
            //CreateElement for the QBXML
            System.Xml.XmlElement objQBXMLElement = objInputXMLDocument.CreateElement("QBXML");
            objInputXMLDocument.AppendChild(objQBXMLElement);
            System.Xml.XmlElement objQBXMLMsgsRqElement = objInputXMLDocument.CreateElement("QBXMLMsgsRq");
            objQBXMLElement.AppendChild(objQBXMLMsgsRqElement);
            objQBXMLMsgsRqElement.SetAttribute("onError", "stopOnError");
            System.Xml.XmlElement objBuildAssemblyQueryRq = objInputXMLDocument.CreateElement("BuildAssemblyQueryRq");
            objQBXMLMsgsRqElement.AppendChild(objBuildAssemblyQueryRq);
            //create BuildAssemblyQueryRq Aggregate and fill in field values for it
            objBuildAssemblyQueryRq.SetAttribute("requestID", "0");

            XmlElement objRefNumber = objInputXMLDocument.CreateElement("RefNumber");
            objRefNumber.InnerText = BuildRefNumber;
            objBuildAssemblyQueryRq.AppendChild(objRefNumber);

            // OwnerID 0 asks QuickBooks to include the public custom fields (DataExtRet) in each
            // returned transaction.
            XmlElement objOwnerID = objInputXMLDocument.CreateElement("OwnerID");
            objOwnerID.InnerText = "0";
            objBuildAssemblyQueryRq.AppendChild(objOwnerID);

            string strInputXML = objInputXMLDocument.OuterXml;

            //create the session and get the response
            Interop.QBXMLRP2.RequestProcessor2 rp = null;
            string ticket = null;
            string response = null;
            string responseItemDetails = null;

            // Same open, begin, process, end, close sequence as GetMulitipleBA, but only COM
            // errors are caught here.
            try
            {
                rp = new Interop.QBXMLRP2.RequestProcessor2();
                rp.OpenConnection("", "Label Connector");
                ticket = rp.BeginSession("", Interop.QBXMLRP2.QBFileMode.qbFileOpenDoNotCare);
                response = rp.ProcessRequest(ticket, strInputXML);

            }

            catch (System.Runtime.InteropServices.COMException ex)
            {
            }

            finally
            {
                if (ticket != null)
                {
                    rp.EndSession(ticket);
                }
                if (rp != null)
                {
                    rp.CloseConnection();
                }
            }


            try
            {
                XmlDocument objOutputXMLDocument = new XmlDocument();
                // A null response from a failed request makes LoadXml throw, and the catch at the
                // end of the method rethrows it.
                objOutputXMLDocument.LoadXml(response);

                XmlNodeList objitemRec = objOutputXMLDocument.GetElementsByTagName("BuildAssemblyRet");

                // Every matching record writes into the same objBA, so when several transactions
                // share the reference number, later values overwrite earlier ones.
                foreach (System.Xml.XmlElement objBAElement in objitemRec)
                {
                    //Build item details. 
                    foreach (System.Xml.XmlElement objChildBAElement in objBAElement)
                    {

                        if (objChildBAElement.Name.Equals("RefNumber"))
                        {
                            objBA.Refnumber = Convert.ToString(objChildBAElement.InnerText);
                        }
                        if (objChildBAElement.Name.Equals("Memo"))
                        {
                            objBA.Memo = Convert.ToString(objChildBAElement.InnerText);
                        }

                        if (objChildBAElement.Name.Equals("SerialNumber"))
                        {
                            objBA.SerialNumber = Convert.ToString(objChildBAElement.InnerText);
                        }
                        // Skips the element when its text is the literal word NULL. Other text
                        // must parse as one or more dates.
                        if (objChildBAElement.Name.Equals("ExpirationDateForSerialLotNumber") && objChildBAElement.InnerText !=null  && objChildBAElement.InnerText !="NULL")
                        {
                            // Several expiration dates arrive as one comma-separated string. Each
                            // part is parsed and re-formatted with ModGlobal.DataStamp, and the
                            // parts are joined with commas again, so two dates in give two
                            // formatted dates out in the same order.
                            if (objChildBAElement.InnerText.Contains(","))
                            {
                                string[] dt = objChildBAElement.InnerText.ToString().Split(',');
                                string[] dateStringArray = new string[dt.Length];
                                for (int i = 0; i < dt.Length; i++)
                                {
                                    var dateString = dt[i];
                                    dateStringArray[i] = Convert.ToDateTime(dateString).ToString(Convert.ToString(ModGlobal.DataStamp));
                                }
                                if (dateStringArray.Length > 0)
                                    objBA.AssemblyExpirationDate = string.Join(",", dateStringArray);
                            }
                            else
                                objBA.AssemblyExpirationDate = (Convert.ToDateTime(objChildBAElement.InnerText)).ToString(Convert.ToString(ModGlobal.DataStamp));
                        }



                        // The transaction's lot number becomes the assembly lot number as plain
                        // text, with no parsing.
                        if (objChildBAElement.Name.Equals("LotNumber"))
                        {
                            objBA.AssemblyLotNumber = Convert.ToString(objChildBAElement.InnerText);
                        }
                        // The assembly item reference carries the item's name, and that name
                        // drives a second query for the item's own data.
                        if (objChildBAElement.Name.Equals("ItemInventoryAssemblyRef"))
                        {
                            XmlNodeList objChild = objChildBAElement.ChildNodes;
                            foreach (System.Xml.XmlElement objEleChild in objChild)
                            {
                                if (objEleChild.Name.Equals("FullName"))
                                {
                                    objBA.FullName = Convert.ToString(objEleChild.InnerText);
                                }

                                // This check sits inside the loop over the reference's children.
                                // The item query therefore runs once for each child visited after
                                // FullName is known: with ListID before FullName, it runs once,
                                // after FullName.
                                if (objBA.FullName != null)
                                {
                                    XmlDocument objInputXMLDocumentA = new XmlDocument();


                                    objInputXMLDocumentA.AppendChild(objInputXMLDocumentA.CreateXmlDeclaration("1.0", null, null));
                                    // The item query uses qbXML version 13.0, not the 16.0 used
                                    // for the transaction query.
                                    objInputXMLDocumentA.AppendChild(objInputXMLDocumentA.CreateProcessingInstruction("qbxml", "version=\"13.0\""));
                                    //CreateElement for the QBXML
                                    System.Xml.XmlElement objQBXMLElementA = objInputXMLDocumentA.CreateElement("QBXML");
                                    objInputXMLDocumentA.AppendChild(objQBXMLElementA);
                                    System.Xml.XmlElement objQBXMLMsgsRqElementA = objInputXMLDocumentA.CreateElement("QBXMLMsgsRq");
                                    objQBXMLElementA.AppendChild(objQBXMLMsgsRqElementA);
                                    objQBXMLMsgsRqElementA.SetAttribute("onError", "stopOnError");
                                    // ItemQueryRq searches across item types, so the assembly is
                                    // found by full name without naming its item type.
                                    System.Xml.XmlElement objItemQueryRq = objInputXMLDocumentA.CreateElement("ItemQueryRq");
                                    objQBXMLMsgsRqElementA.AppendChild(objItemQueryRq);
                                    //create ItemQueryRq Aggregate and fill in field values for it
                                    objItemQueryRq.SetAttribute("requestID", "1");

                                    string strFullNameData = HttpUtility.HtmlEncode(objBA.FullName);

                                    System.Xml.XmlElement objFullName = objInputXMLDocumentA.CreateElement("FullName");
                                    XmlCDataSection nodeToInsertA = objInputXMLDocumentA.CreateCDataSection(strFullNameData);
                                    objFullName.AppendChild(nodeToInsertA);
                                    objItemQueryRq.AppendChild(objFullName);


                                    // OwnerID 0 here makes the item response include the item's
                                    // public custom fields, which are read below into
                                    // objDictionary.
                                    XmlElement objOwnerIDA = objInputXMLDocumentA.CreateElement("OwnerID");
                                    objOwnerIDA.InnerText = "0";
                                    objItemQueryRq.AppendChild(objOwnerIDA);

                                    // The FullName was HTML-encoded into a CDATA section, and then
                                    // the CDATA markers are stripped from the serialized text. The
                                    // request therefore carries the encoded name as raw entity
                                    // text, e.g. "A&B" is sent as "A&amp;B". Keeping the CDATA
                                    // would send the entity text literally, and skipping the
                                    // encoding would leave a bare ampersand in the XML.
                                    string strInputXMLA = objInputXMLDocumentA.OuterXml.Replace("<![CDATA[", "").Replace("]]>", "");

                                    //create the session and get the response
                                    Interop.QBXMLRP2.RequestProcessor2 rpA = null;
                                    string ticketA = null;
                                    string responseA = null;

                                    // A separate connection and session from the transaction
                                    // query's. That earlier session has already been closed in its
                                    // finally block.
                                    try
                                    {
                                        rpA = new Interop.QBXMLRP2.RequestProcessor2();
                                        rpA.OpenConnection("", "Label Connector");
                                        ticketA = rpA.BeginSession("", Interop.QBXMLRP2.QBFileMode.qbFileOpenDoNotCare);
                                        responseA = rpA.ProcessRequest(ticketA, strInputXMLA);
                                    }
                                    catch (System.Runtime.InteropServices.COMException ex)
                                    {
                                    }
                                    finally
                                    {
                                        if (ticketA != null)
                                        {
                                            rpA.EndSession(ticketA);
                                        }
                                        if (rpA != null)
                                        {
                                            rpA.CloseConnection();
                                        }
                                    }

                                    try
                                    {
                                        {
                                            // This loads the item response into its own document,
                                            // so the outer node lists stay intact. If
                                            // responseA is null because the COM call failed,
                                            // LoadXml throws, and the empty catch hides it,
                                            // leaving the description and item fields unset.
                                            XmlDocument objItemXMLDocument = new XmlDocument();
                                            objItemXMLDocument.LoadXml(responseA);


                                            //get item sales description from itemrec node
                                            XmlNodeList objitemParent = objItemXMLDocument.GetElementsByTagName("SalesDesc");
                                            // Takes the first SalesDesc in the item response.
                                            // Without one, AssemblyDesc keeps its earlier value,
                                            // which is null on a fresh object.
                                            if (objitemParent.Count > 0)
                                            {
                                                objBA.AssemblyDesc = Convert.ToString(objitemParent[0].InnerText);
                                            }

                                            {
                                                XmlNodeList objDataExt = objItemXMLDocument.GetElementsByTagName("DataExtRet");

                                                foreach (System.Xml.XmlElement objChildItemRec in objDataExt)
                                                {
                                                    // Reads the name and value by position, as the
                                                    // second and fourth child of DataExtRet. The name is
                                                    // upper-cased, trimmed and stripped of spaces, so
                                                    // "Lot Att 1" becomes the key LOTATT1.
                                                    string strDataExtName = objChildItemRec.ChildNodes[1].InnerText.ToUpper().Trim().Replace(" ", string.Empty);

                                                    string strDataExtValue = objChildItemRec.ChildNodes[3].InnerText;

                                                    // For item-level custom fields the first value
                                                    // stored under a key is kept and later duplicates
                                                    // are ignored.
                                                    if (!objDictionary.ContainsKey(strDataExtName))
                                                    {
                                                        objDictionary.Add(strDataExtName, strDataExtValue);
                                                    }
                                                }
                                            }

                                        }
                                    }
                                    catch (System.Exception objEx)
                                    {
                                    }
                                }
                            }
                        }




                        // Transaction-level custom fields. In a BuildAssemblyRet they follow the
                        // item reference, so they are merged after the item's fields and replace
                        // item values that have the same key.
                        if (objChildBAElement.Name.Equals("DataExtRet"))
                        {
                            string strDataextName = string.Empty;
                            string strDataextValue = string.Empty;
                            XmlNodeList objChild = objChildBAElement.ChildNodes;
                            foreach (System.Xml.XmlElement objEleChild in objChild)
                            {
                                if (objEleChild.Name.Equals("DataExtName"))
                                {
                                    strDataextName = Convert.ToString(objEleChild.InnerText).ToUpper().Trim().Replace(" ", string.Empty);
                                }
                                if (objEleChild.Name.Equals("DataExtValue"))
                                {
                                    strDataextValue = Convert.ToString(objEleChild.InnerText);
                                }
                                // This check runs after every child element, not just after
                                // DataExtValue. So a key is first stored with an empty value when
                                // DataExtName is read, and then replaced once DataExtValue sets
                                // the real value. Blank names are never stored.
                                if (!objDictionary.ContainsKey(strDataextName) && !string.IsNullOrWhiteSpace(strDataextName))
                                {
                                    objDictionary.Add(strDataextName, strDataextValue);
                                }
                                else if (!string.IsNullOrWhiteSpace(strDataextName))
                                {
                                    // Remove then Add replaces the value stored under an existing
                                    // key. That is how transaction values win over item values
                                    // with the same name.
                                    objDictionary.Remove(strDataextName);
                                    objDictionary.Add(strDataextName, strDataextValue);
                                }
                            }
                        }

                    }


                }

                // Exactly one object is added, even when no BuildAssemblyRet was returned. In that
                // case the list holds one object with every field unset.
                objBuildAssemblyColl.Add(objBA);
                // The out parameter is assigned only on this success path. On the exception path
                // the caller receives the rethrown exception instead.
                ObjCustomfieldExtensions = objDictionary;
                return objBuildAssemblyColl;
            }
            catch (Exception objEx)
            {
                throw;
            }
        }
        #endregion
    }
}
