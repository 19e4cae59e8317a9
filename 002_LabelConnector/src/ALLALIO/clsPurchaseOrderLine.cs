namespace ALLALIO
{
    /// <summary>
    /// One purchase order line, prepared for label printing. The label methods read these values
    /// by property name, taken from the template field's data source.
    /// </summary>
    public class clsPurchaseOrderLine
    {
        public string PurchaseOrderLineItemRefFullName { get; set; }

        public string PurchaseOrderLineDesc { get; set; }

        public string SalesDesc { get; set; }

        public string salesprice { get; set; }

        /// <summary>
        /// Parent item when the line's item is a sub-item
        /// </summary>
        public string SubItemOf { get; set; }

        /// <summary>
        /// Item name printed in place of the full name when the sub-item barcode setting is on
        /// </summary>
        public string purchaseordercombineItem { get; set; }
    }
}
