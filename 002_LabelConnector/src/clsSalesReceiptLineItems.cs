namespace LabelConnector
{
    /// <summary>
    /// One sales receipt line, prepared for label printing. The label methods read these values
    /// by property name, taken from the template field's data source.
    /// </summary>
    public class clsSalesReceiptLineItems
    {
        public string RefNumber { get; set; }

        public string SalesReceiptLineTxnLineID { get; set; }

        public string SalesReceiptLineItemRefFullName { get; set; }

        public string SalesReceiptLineDesc { get; set; }

        public string SalesReceiptQty { get; set; }

        public string salesprice { get; set; }

        /// <summary>
        /// Parent item when the line's item is a sub-item
        /// </summary>
        public string SubItemof { get; set; }

        /// <summary>
        /// Item name printed in place of the full name when the sub-item barcode setting is on
        /// </summary>
        public string SalesReceiptItemName { get; set; }
    }
}
