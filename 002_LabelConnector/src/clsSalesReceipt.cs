namespace LabelConnector
{
    /// <summary>
    /// A sales receipt; its other values are read from the data extension.
    /// </summary>
    public class clsSalesReceipt
    {
        public string RefNumber { get; set; }
    }
}
