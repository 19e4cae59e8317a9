namespace ALLALIO
{
    /// <summary>
    /// One invoice line for label printing. The print methods read most values by reflection,
    /// with the property name taken from the template's data source.
    /// </summary>
    public class clsInvoiceLine
    {
        public string RefNumber { get; set; }
        public string InvoiceLineTxnLineID { get; set; }
        public string InvoiceLineItemRefFullName { get; set; }
        public string SubItemof { get; set; }
        public string InvoiceLineDesc { get; set; }
        public string InvoiceLineQuantity { get; set; }
        public string SalesPrice { get; set; }
    }
}
