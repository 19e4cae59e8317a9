/*
 * Reads QuickBooks inventory data for one item by building qbXML request documents, sending each
 * through a QBXMLRP2 RequestProcessor2 session and parsing the returned XML. GetItemBin asks for
 * the item's sites and returns one clsItemBin per site and bin, with its quantity on hand.
 * GetItemSerialNoMultiList asks for inventory adjustments with their line items and gathers the
 * serial numbers on lines whose item matches the requested name. Each method opens its own
 * connection and session, and closes them before it parses the response. When the call fails, both
 * methods return an empty list rather than throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Web;


namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// Builds an ItemSitesQueryRq filtered on the item's full name and maps each ItemSitesRet
        /// in the reply to a site, bin, reference ID and quantity.
        /// </summary>
        public static List<clsItemBin> GetItemBin(string ItemName)
        {
            List<clsItemBin> listItemBin = new List<clsItemBin>();
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"13.0\""));

            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement itemSitesQueryRq = inputXmlDoc.CreateElement("ItemSitesQueryRq");
            qbXMLMsgsRq.AppendChild(itemSitesQueryRq);
            itemSitesQueryRq.SetAttribute("requestID", "1");

            XmlElement ItemSiteFilter = inputXmlDoc.CreateElement("ItemSiteFilter");
            itemSitesQueryRq.AppendChild(ItemSiteFilter);

            XmlElement ItemFilter = inputXmlDoc.CreateElement("ItemFilter");
            ItemSiteFilter.AppendChild(ItemFilter);

            // The name is entity-encoded here because the CDATA wrapper is stripped before sending
            // (see below), so the encoding is the only escaping the request carries.
            string sItemName = HttpUtility.HtmlEncode(ItemName);

            XmlElement FullName = inputXmlDoc.CreateElement("FullName");
            XmlCDataSection cdataFullName = inputXmlDoc.CreateCDataSection(sItemName);
            FullName.AppendChild(cdataFullName);
            ItemFilter.AppendChild(FullName);

            string sinput;

            // Removing the CDATA markers leaves the HtmlEncode output as entity text in the
            // request, so "A&B" is sent as "A&amp;B". The CDATA section only keeps XmlDocument
            // from escaping the name a second time.
            sinput = inputXmlDoc.OuterXml.Replace("<![CDATA[", "").Replace("]]>", "");
            
            Interop.QBXMLRP2.RequestProcessor2 rp = null;
            String ticket = null;
            String response = null;

            try
            {
                rp = new Interop.QBXMLRP2.RequestProcessor2();
                // The connection must be opened before BeginSession, and the ticket from
                // BeginSession is needed by ProcessRequest and EndSession.
                rp.OpenConnection("", "Label Connector");
                ticket = rp.BeginSession("", Interop.QBXMLRP2.QBFileMode.qbFileOpenDoNotCare);

                response = rp.ProcessRequest(ticket, sinput);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // Only a COMException with this exact message shows a warning; any other
                // COMException is swallowed silently. Either way response stays null, so the
                // method returns an empty list.
                if (ex.Message == "Could not start QuickBooks.")
                {
                    MessageBox.Show("Could not start QuickBooks.", "Label Connector", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                // EndSession runs only if a ticket was obtained, and CloseConnection runs whenever
                // the processor object was created, even if OpenConnection failed.
                if (ticket != null) rp.EndSession(ticket);
                if (rp != null) rp.CloseConnection();
            }
            if (response != null)
            {
                XmlDocument outputXmlDoc = new XmlDocument();
                outputXmlDoc.LoadXml(response);

                XmlNodeList ItemSitesRet = outputXmlDoc.GetElementsByTagName("ItemSitesRet");
                foreach (XmlElement node in ItemSitesRet)
                {
                    clsItemBin itembin = new clsItemBin();

                    foreach (XmlElement node2 in node.ChildNodes)
                    {
                        switch (node2.Name)
                        {
                            case "InventorySiteLocationRef":
                                {
                                    // In a qbXML reference the first child is the ListID and the
                                    // second is the FullName. A FullName of "Main:A1" gives Site
                                    // "Main" and Bin "A1".
                                    string[] BinCode = node2.ChildNodes[1].InnerText.ToString().Split(':');
                                    itembin.Site = BinCode[0];
                                    itembin.Bin = BinCode[1];
                                    itembin.SiteBinRefID = node2.ChildNodes[0].InnerText.ToString();
                                    break;
                                }

                            case "QuantityOnHand":
                                {
                                    itembin.QtyOnHand = node2.InnerText.ToString();
                                    break;
                                }
                        }
                    }
                    // Site is assigned only in the InventorySiteLocationRef case, so an entry is
                    // added only if that element supplied a non-null Site.
                    if (itembin.Site != null) listItemBin.Add(itembin);
                }
            }

            return listItemBin;
        }

        /// <summary>
        /// Sends an InventoryAdjustmentQueryRq for the item, including line items, and returns the
        /// serial numbers found on matching adjustment lines as strings in an ArrayList.
        /// </summary>
        public static ArrayList GetItemSerialNoMultiList(string ItemName)
        {
            //-- TEMPLATE LABEL SERIAL NO

            ArrayList ListArrSerialNo = new ArrayList();

            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
            // This request declares qbXML version 16.0, unlike the 13.0 used by GetItemBin.
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"16.0\""));

            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);

            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement InventoryAdjustmentQueryRq = inputXmlDoc.CreateElement("InventoryAdjustmentQueryRq");
            qbXMLMsgsRq.AppendChild(InventoryAdjustmentQueryRq);
            InventoryAdjustmentQueryRq.SetAttribute("requestID", "0");

            XmlElement ItemFilter = inputXmlDoc.CreateElement("ItemFilter");
            InventoryAdjustmentQueryRq.AppendChild(ItemFilter);

            string sItemName = HttpUtility.HtmlEncode(ItemName);

            XmlElement FullName = inputXmlDoc.CreateElement("FullName");
            XmlCDataSection cdataFullName = inputXmlDoc.CreateCDataSection(sItemName);
            FullName.AppendChild(cdataFullName);
            ItemFilter.AppendChild(FullName);


            // Without line items the reply would carry no InventoryAdjustmentLineRet elements, and
            // the loop below would find nothing.
            XmlElement IncludeLineItems = inputXmlDoc.CreateElement("IncludeLineItems");
            IncludeLineItems.InnerText = "true";
            InventoryAdjustmentQueryRq.AppendChild(IncludeLineItems);

            XmlElement OwnerID = inputXmlDoc.CreateElement("OwnerID");
            OwnerID.InnerText = "0";
            InventoryAdjustmentQueryRq.AppendChild(OwnerID);


            string sinput;
            // The CDATA markers are stripped here in the same way as in GetItemBin.
            sinput = inputXmlDoc.OuterXml.Replace("<![CDATA[", "").Replace("]]>", "");
            Interop.QBXMLRP2.RequestProcessor2 rp = null;
            String ticket = null;
            String response = null;

            try
            {
                rp = new Interop.QBXMLRP2.RequestProcessor2();
                rp.OpenConnection("", "Label Connector");

                ticket = rp.BeginSession("", Interop.QBXMLRP2.QBFileMode.qbFileOpenDoNotCare);

                response = rp.ProcessRequest(ticket, sinput);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                if (ex.Message == "Could not start QuickBooks.")
                {
                    MessageBox.Show("Could not start QuickBooks.", "Label Connector", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                if (ticket != null) rp.EndSession(ticket);
                if (rp != null) rp.CloseConnection();
            }

            if (response != null)
            {
                string serialNo = "";
                string ItemRefName = "";
                XmlDocument outputXmlDoc = new XmlDocument();
                outputXmlDoc.LoadXml(response);
                // Reads every adjustment line in the reply, across all adjustments.
                XmlNodeList InventoryAdjustmentLineRet = outputXmlDoc.GetElementsByTagName("InventoryAdjustmentLineRet");


                ListArrSerialNo.Clear();
                foreach (XmlElement nodeInventoryAdjustmentLineRet in InventoryAdjustmentLineRet)
                {
                    // The loop relies on ItemRef coming before SerialNumber within a line.
                    // ItemRefName is not reset between lines, so a line with no ItemRef keeps the
                    // name from the previous line.
                    foreach (XmlElement nodeChildren in nodeInventoryAdjustmentLineRet.ChildNodes)
                    {
                        if (nodeChildren.Name == "ItemRef")
                        {
                            // The second child of ItemRef is checked by name before it is read as
                            // the item's full name.
                            if (nodeChildren.ChildNodes[1].Name == "FullName")
                            {
                                ItemRefName = nodeChildren.ChildNodes[1].InnerText;
                            }
                        }
                        if (nodeChildren.Name == "SerialNumber")
                        {
                            serialNo = nodeChildren.InnerText;

                            // The match uses the raw ItemName, not the encoded one, because
                            // InnerText in the parsed reply is already unescaped. Empty serial
                            // numbers are skipped.
                            if (serialNo != "" && ItemRefName == ItemName)
                            {
                                // A comma-separated value such as "SN1, SN2" is split into "SN1"
                                // and "SN2" and each part is trimmed. A single value is added as
                                // it is, without trimming.
                                if (serialNo.Contains(','))
                                {
                                    string[] arrSerialNo = serialNo.Split(',');
                                    for (int i = 0; i < arrSerialNo.Length; i++)
                                    {
                                        ListArrSerialNo.Add(arrSerialNo[i].Trim());
                                    }
                                }
                                else
                                {
                                    ListArrSerialNo.Add(serialNo);
                                }
                            }
                        }
                    }
                }
            }

            return ListArrSerialNo;
        }
    }
}
