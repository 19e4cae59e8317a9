namespace ALLALIO
{
    /// <summary>
    /// One sales order line, prepared for label printing. The label methods read these values
    /// by property name, taken from the template field's data source.
    /// </summary>
    public class clsSalesOrderLine
    {
        public string SalesOrderLineItemRefFullName { get; set; }

        public string SalesOrderLineDesc { get; set; }

        public string salesprice { get; set; }

        /// <summary>
        /// Parent item when the line's item is a sub-item
        /// </summary>
        public string SubItemof { get; set; }

        /// <summary>
        /// Item name printed in place of the full name when the sub-item barcode setting is on
        /// </summary>
        public string SalesORderItemName { get; set; }

        /// <summary>
        /// Serial numbers of the line; the label methods write back the one each copy prints
        /// </summary>
        public string SerialNumber { get; set; }
    }
}
