/*
 * These tests read custom field definitions, item bins, serial numbers and build assemblies
 * through the program's classes, backed by XML company data written to a temporary file. The
 * constructor writes the file and points QB_COMPANY_FILE at it; Dispose restores the earlier value
 * and deletes the file. xUnit builds a new instance for each test, so every test starts with a
 * fresh file. The last test points the variable at a missing file to show how each query reports
 * that.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ALLALIO;
using LabelConnector;
using Xunit;

namespace LabelConnector.Tests
{
    /// <summary>
    /// Custom fields, item bins, serial numbers and build assemblies read through the qbXML request
    /// processor stand-in: the tests write a company data file and point QB_COMPANY_FILE at it (one
    /// class, so the variable is never shared in parallel).
    /// </summary>
    public class QbTests : IDisposable
    {
        /// <summary>
        /// The data holds field definitions on Item, Customer, Vendor and both Item and Customer,
        /// one name starting with a digit, an item name with an escaped ampersand, serial numbers
        /// spread over adjustment lines, and two builds sharing a reference number.
        /// </summary>
        const string Company = @"<Company>
  <DataExtDefRet><OwnerID>0</OwnerID><DataExtName>Color</DataExtName><DataExtType>STR255TYPE</DataExtType><AssignToObject>Item</AssignToObject></DataExtDefRet>
  <DataExtDefRet><OwnerID>0</OwnerID><DataExtName>Route</DataExtName><DataExtType>STR255TYPE</DataExtType><AssignToObject>Customer</AssignToObject></DataExtDefRet>
  <DataExtDefRet><OwnerID>0</OwnerID><DataExtName>2nd Code</DataExtName><DataExtType>STR255TYPE</DataExtType><AssignToObject>Item</AssignToObject></DataExtDefRet>
  <DataExtDefRet><OwnerID>0</OwnerID><DataExtName>Terms</DataExtName><DataExtType>STR255TYPE</DataExtType><AssignToObject>Vendor</AssignToObject></DataExtDefRet>
  <DataExtDefRet><OwnerID>0</OwnerID><DataExtName>Batch Code</DataExtName><DataExtType>STR255TYPE</DataExtType><AssignToObject>Item</AssignToObject><AssignToObject>Customer</AssignToObject></DataExtDefRet>
  <ItemInventoryRet><ListID>I-1</ListID><Name>Bolt</Name><FullName>Parts:Bolt</FullName><SalesDesc>Hex bolt</SalesDesc>
    <DataExtRet><OwnerID>0</OwnerID><DataExtName>Color</DataExtName><DataExtType>STR255TYPE</DataExtType><DataExtValue>Silver</DataExtValue></DataExtRet></ItemInventoryRet>
  <ItemInventoryRet><ListID>I-2</ListID><Name>Nut</Name><FullName>Parts:Nut</FullName><SalesDesc>Hex nut</SalesDesc></ItemInventoryRet>
  <ItemInventoryAssemblyRet><ListID>A-1</ListID><Name>Kit</Name><FullName>Kit</FullName><SalesDesc>Mounting kit</SalesDesc>
    <ItemInventoryAssemblyLine><ItemInventoryRef><ListID>I-1</ListID><FullName>Parts:Bolt</FullName></ItemInventoryRef><Quantity>4</Quantity></ItemInventoryAssemblyLine>
    <ItemInventoryAssemblyLine><ItemInventoryRef><ListID>I-2</ListID><FullName>Parts:Nut</FullName></ItemInventoryRef><Quantity>2</Quantity></ItemInventoryAssemblyLine>
    <DataExtRet><OwnerID>0</OwnerID><DataExtName>Batch Code</DataExtName><DataExtType>STR255TYPE</DataExtType><DataExtValue>K-7</DataExtValue></DataExtRet>
    <DataExtRet><OwnerID>0</OwnerID><DataExtName>Line Speed</DataExtName><DataExtType>STR255TYPE</DataExtType><DataExtValue>Slow</DataExtValue></DataExtRet></ItemInventoryAssemblyRet>
  <ItemSitesRet><ItemInventoryRef><ListID>I-1</ListID><FullName>Parts:Bolt</FullName></ItemInventoryRef>
    <InventorySiteLocationRef><ListID>L-1</ListID><FullName>Main:A1</FullName></InventorySiteLocationRef><QuantityOnHand>120</QuantityOnHand></ItemSitesRet>
  <ItemSitesRet><ItemInventoryRef><ListID>I-3</ListID><FullName>Nuts &amp; Bolts</FullName></ItemInventoryRef>
    <InventorySiteLocationRef><ListID>L-2</ListID><FullName>Back:B2</FullName></InventorySiteLocationRef><QuantityOnHand>7</QuantityOnHand></ItemSitesRet>
  <InventoryAdjustmentRet><TxnID>T-1</TxnID><RefNumber>ADJ-1</RefNumber>
    <InventoryAdjustmentLineRet><ItemRef><ListID>I-1</ListID><FullName>Parts:Bolt</FullName></ItemRef><SerialNumber>SN-1, SN-2</SerialNumber></InventoryAdjustmentLineRet>
    <InventoryAdjustmentLineRet><ItemRef><ListID>I-2</ListID><FullName>Parts:Nut</FullName></ItemRef><SerialNumber>SN-9</SerialNumber></InventoryAdjustmentLineRet>
    <InventoryAdjustmentLineRet><ItemRef><ListID>I-1</ListID><FullName>Parts:Bolt</FullName></ItemRef><SerialNumber>SN-3</SerialNumber></InventoryAdjustmentLineRet></InventoryAdjustmentRet>
  <BuildAssemblyRet><TxnID>B-1</TxnID><ItemInventoryAssemblyRef><ListID>A-1</ListID><FullName>Kit</FullName></ItemInventoryAssemblyRef>
    <SerialNumber>KIT-001</SerialNumber><LotNumber>LOT-5</LotNumber><ExpirationDateForSerialLotNumber>2027-06-30</ExpirationDateForSerialLotNumber>
    <TxnDate>2026-11-20</TxnDate><RefNumber>BA-100</RefNumber><Memo>First run</Memo>
    <ComponentItemLineRet><ItemRef><ListID>I-1</ListID><FullName>Parts:Bolt</FullName></ItemRef>
      <InventorySiteRef><ListID>S-1</ListID><FullName>Main</FullName></InventorySiteRef>
      <InventorySiteLocationRef><ListID>L-1</ListID><FullName>Main:A1</FullName></InventorySiteLocationRef>
      <Desc>Hex bolt</Desc><QuantityOnHand>120</QuantityOnHand><QuantityNeeded>8</QuantityNeeded></ComponentItemLineRet>
    <ComponentItemLineRet><ItemRef><ListID>I-2</ListID><FullName>Parts:Nut</FullName></ItemRef>
      <Desc>Hex nut</Desc><QuantityOnHand>50</QuantityOnHand><QuantityNeeded>4</QuantityNeeded></ComponentItemLineRet>
    <DataExtRet><OwnerID>0</OwnerID><DataExtName>Line Speed</DataExtName><DataExtType>STR255TYPE</DataExtType><DataExtValue>Fast</DataExtValue></DataExtRet></BuildAssemblyRet>
  <BuildAssemblyRet><TxnID>B-2</TxnID><ItemInventoryAssemblyRef><ListID>A-1</ListID><FullName>Kit</FullName></ItemInventoryAssemblyRef>
    <SerialNumber>KIT-101</SerialNumber><TxnDate>2026-12-01</TxnDate><RefNumber>BA-200</RefNumber></BuildAssemblyRet>
  <BuildAssemblyRet><TxnID>B-3</TxnID><ItemInventoryAssemblyRef><ListID>A-1</ListID><FullName>Kit</FullName></ItemInventoryAssemblyRef>
    <SerialNumber>KIT-102</SerialNumber><TxnDate>2026-12-02</TxnDate><RefNumber>BA-200</RefNumber></BuildAssemblyRet>
</Company>";

        /// <summary>
        /// A GUID in the name keeps each instance's file separate.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), "QbCompany" + Guid.NewGuid().ToString("N") + ".xml");
        /// <summary>
        /// Saved so Dispose can put the variable back; if it was unset, setting null removes it
        /// again.
        /// </summary>
        readonly string before = Environment.GetEnvironmentVariable("QB_COMPANY_FILE");

        public QbTests()
        {
            File.WriteAllText(file, Company);
            Environment.SetEnvironmentVariable("QB_COMPANY_FILE", file);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("QB_COMPANY_FILE", before);
            File.Delete(file);
        }

        /// <summary>
        /// Expected dates go through ModGlobal.DataStamp, the same format the classes return, so
        /// the asserts do not depend on what that format is.
        /// </summary>
        static string Date(string text) => Convert.ToDateTime(text).ToString(ModGlobal.DataStamp);

        [Fact]
        public void CustomFieldsFromTheAccountingProgramKeepTheirObjectsAndSkipLeadingDigits()
        {
            var work = new clsTemplateLabelXmlwork();
            // The Vendor-only "Terms" and the digit-led "2nd Code" are left out, and the rest are
            // numbered from 1 in file order.
            Assert.Equal(new[] { "1:Color", "2:Route", "3:Batch Code" }, AppData.Names(work.GetItemCustomFieldsList()));
            // Only Item definitions appear here, and only Customer ones in the next list; "Batch
            // Code", assigned to both, appears in each.
            Assert.Equal(new[] { "1:Color", "2:Batch Code" }, AppData.Names(work.GetItemCustomForInvoiceSetting()));
            Assert.Equal(new[] { "1:Route", "2:Batch Code" }, AppData.Names(work.GetCustomCustomForInvoiceSetting()));
        }

        [Fact]
        public void ItemBinsAndSerialNumbersComeFromTheItemsOwnRecords()
        {
            // Only one site record names this item; the location "Main:A1" is split at the colon
            // into site "Main" and bin "A1".
            var bin = Assert.Single(clsTemplateLabelXmlwork.GetItemBin("Parts:Bolt"));
            Assert.Equal(new[] { "Main", "A1", "L-1", "120" }, new[] { bin.Site, bin.Bin, bin.SiteBinRefID, bin.QtyOnHand });
            // Comma lists are split and trimmed; the Nut line of the same adjustment is not the item's.
            Assert.Equal(new object[] { "SN-1", "SN-2", "SN-3" }, clsTemplateLabelXmlwork.GetItemSerialNoMultiList("Parts:Bolt").ToArray());
        }

        [Fact]
        public void ItemNamesWithMarkupCharactersReachTheAccountingProgramOnce()
        {
            // This passes only if "Nuts & Bolts" is matched as written, so the name must be
            // escaped exactly once in the request.
            Assert.Equal("B2", Assert.Single(clsTemplateLabelXmlwork.GetItemBin("Nuts & Bolts")).Bin);
        }

        [Fact]
        public void BuildAssemblyHeaderAndCustomFields()
        {
            // GetMulitipleBA lists each build with the reference number; this one has exactly one.
            var ba = (clsBuildAssembly)Assert.Single(new clsBuildAssembly().GetMulitipleBA("BA-100"));
            Assert.Equal(new[] { "Kit", "BA-100", Date("2026-11-20") }, new[] { ba.FullName, ba.RefNumber, ba.TxnDate });

            // GetbaLine fills the header with the build's serial, lot, expiry and memo and the
            // assembly item's description, and returns custom fields through the dictionary.
            var line = (clsBuildAssembly)Assert.Single(new clsBuildAssembly().GetbaLine("BA-100", out var fields));
            Assert.Equal(new[] { "BA-100", "First run", "KIT-001", "LOT-5", Date("2027-06-30"), "Kit", "Mounting kit" },
                new[] { line.Refnumber, line.Memo, line.SerialNumber, line.AssemblyLotNumber, line.AssemblyExpirationDate, line.FullName, line.AssemblyDesc });
            // Item fields are read by position (name 1, value 3) and keyed without spaces; the build's own field wins.
            Assert.Equal("K-7", fields["BATCHCODE"]);
            // The assembly item stores "Slow" and the build stores "Fast" under the same name.
            Assert.Equal("Fast", fields["LINESPEED"]);
        }

        [Fact]
        public void BuildAssemblyComponentLines()
        {
            var lines = new clsBuildAssemblyLine();
            // RequiredQty 8 is the build's quantity needed, QtyOnLabel 4 is the per-unit quantity
            // from the assembly, and SubItemof is the part of "Parts:Bolt" before the colon.
            var bolt = (clsBuildAssemblyLine)Assert.Single(lines.GetBALineItem("1", "BA-100", "I-1", "", out var fields));
            Assert.Equal(new[] { "Parts:Bolt", "Parts", "Main", "A1", "8", "120", "Hex bolt", "4", "BA-100", "Kit", "Mounting kit", "KIT-001", "LOT-5", "First run" },
                new[] { bolt.LineItemName, bolt.SubItemof, bolt.InventorySite, bolt.Bin, bolt.RequiredQty, bolt.QuantityOnHand, bolt.LineItemDesc, bolt.QtyOnLabel,
                        bolt.AssemblyRefNumber, bolt.AssemblyItemName, bolt.AssemblyDesc, bolt.SerialNumber, bolt.AssemblyLotNumber, bolt.Memo });
            // The component item's own custom field is returned, keyed in capitals.
            Assert.Equal("Silver", fields["COLOR"]);

            // Here QtyOnLabel is the quantity needed (8 and 4) for each component line.
            var items = lines.GetBALineItems("BA-100").Cast<clsBuildAssemblyLine>().ToList();
            Assert.Equal(new[] { "I-1:Parts:Bolt:8:Kit", "I-2:Parts:Nut:4:Kit" },
                items.Select(l => l.LineItemID + ":" + l.LineItemName + ":" + l.QtyOnLabel + ":" + l.AssemblyItemName));

            // GetBALine takes the label quantity per unit from the assembly's definition.
            var all = lines.GetBALine("BA-100").Cast<clsBuildAssemblyLine>().ToList();
            // The nut line has no location, so its bin is empty.
            Assert.Equal(new[] { "I-1:4:A1:Mounting kit", "I-2:2::Mounting kit" }, all.Select(l => l.LineItemID + ":" + l.QtyOnLabel + ":" + l.Bin + ":" + l.AssemblyDesc));
        }

        [Fact]
        public void BuildsSharingAReferenceNumberAreEachListedWithTheirOwnValues()
        {
            // Both builds with this reference number are listed in file order, each with its own
            // date.
            Assert.Equal(new[] { Date("2026-12-01"), Date("2026-12-02") }, new clsBuildAssembly().GetMulitipleBA("BA-200").Cast<clsBuildAssembly>().Select(b => b.TxnDate));
        }

        [Fact]
        public void QueriesThatMatchNothingGiveEmptyResults()
        {
            Assert.Empty(clsTemplateLabelXmlwork.GetItemBin("No such item"));
            Assert.Empty(new clsBuildAssembly().GetMulitipleBA("BA-999"));
            // GetbaLine still returns one record when nothing matches, with FullName left null.
            Assert.Null(((clsBuildAssembly)Assert.Single(new clsBuildAssembly().GetbaLine("BA-999", out var fields))).FullName);
            Assert.Empty(new clsBuildAssemblyLine().GetBALineItems("BA-999"));
        }

        [Fact]
        public void WithoutACompanyFileTheListsAreNullAndBuildQueriesThrow()
        {
            // Dispose restores the variable afterwards, so this change stays within this test.
            Environment.SetEnvironmentVariable("QB_COMPANY_FILE", Path.Combine(Path.GetTempPath(), "missing-company.xml"));
            var work = new clsTemplateLabelXmlwork();
            // Without the file the field lists are null rather than empty, while build queries
            // throw an ArgumentException or a type derived from it.
            Assert.Null(work.GetItemCustomFieldsList());
            Assert.Null(work.GetCustomCustomForInvoiceSetting());
            Assert.ThrowsAny<ArgumentException>(() => new clsBuildAssembly().GetMulitipleBA("BA-100"));
            Assert.ThrowsAny<ArgumentException>(() => new clsBuildAssemblyLine().GetBALineItems("BA-100"));
            // GetItemBin instead returns an empty list and reports one message, which AppData
            // captures.
            using (var data = new AppData())
            {
                Assert.Empty(clsTemplateLabelXmlwork.GetItemBin("Parts:Bolt"));
                Assert.Equal(new[] { "Could not start QuickBooks." }, data.Messages);
            }
        }
    }
}
