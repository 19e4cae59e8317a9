// Stand-in for the accounting program's qbXML request processor (a host program): answers each query
// by selecting the *Ret records of the company data file named by the QB_COMPANY_FILE variable.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Interop.QBXMLRP2
{
    public enum QBFileMode { qbFileOpenDoNotCare }

    public class RequestProcessor2
    {
        public void OpenConnection(string appID, string appName) { }

        /// <summary>Opens the company file; the ticket is its path. No file set or found: the COM error of a program that cannot start.</summary>
        public string BeginSession(string qbFileName, QBFileMode mode)
        {
            string path = string.IsNullOrEmpty(qbFileName) ? Environment.GetEnvironmentVariable("QB_COMPANY_FILE") : qbFileName;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                throw new COMException("Could not start QuickBooks.", unchecked((int)0x80040408));
            return path;
        }

        public string ProcessRequest(string ticket, string inputRequest)
        {
            XElement company = XDocument.Load(ticket).Root;
            var rs = new XElement("QBXMLMsgsRs");
            foreach (XElement rq in XDocument.Parse(inputRequest).Root.Element("QBXMLMsgsRq").Elements())
            {
                string kind = rq.Name.LocalName.Replace("QueryRq", "");
                var found = company.Elements().Where(r => IsKind(r.Name.LocalName, kind) && rq.Elements().All(f => Matches(r, f))).ToList();
                rs.Add(new XElement(kind + "QueryRs", new XAttribute("requestID", (string)rq.Attribute("requestID") ?? ""),
                    new XAttribute("statusCode", found.Count > 0 ? "0" : "1"), new XAttribute("statusSeverity", "Info"),
                    new XAttribute("statusMessage", found.Count > 0 ? "Status OK" : "No object matched the query."), found));
            }
            return "<?xml version=\"1.0\" ?>" + new XElement("QBXML", rs).ToString(SaveOptions.DisableFormatting);
        }

        // ItemQueryRq selects every kind of item record (ItemInventoryRet, ItemInventoryAssemblyRet, ...).
        static bool IsKind(string ret, string kind) =>
            ret == kind + "Ret" || (kind == "Item" && ret.StartsWith("Item") && ret.EndsWith("Ret") && ret != "ItemSitesRet");

        static bool Matches(XElement record, XElement filter)
        {
            switch (filter.Name.LocalName)
            {
                case "IncludeLineItems":
                    return true;
                case "OwnerID": // selects custom field definitions by owner; records without an owner pass
                    return record.Element("OwnerID") == null || record.Element("OwnerID").Value == filter.Value;
                case "ItemSiteFilter":
                    return filter.Elements().All(f => Matches(record, f));
                case "ItemFilter": // any item reference of the record (or of its lines) names the item
                    return filter.Elements().All(f => record.Descendants().Any(r => r.Name.LocalName.StartsWith("Item")
                        && r.Name.LocalName.EndsWith("Ref") && (string)r.Element(f.Name) == f.Value));
                default:
                    return (string)record.Element(filter.Name) == filter.Value;
            }
        }

        public void EndSession(string ticket) { }

        public void CloseConnection() { }
    }
}
