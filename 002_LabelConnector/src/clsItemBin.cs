namespace LabelConnector
{
    /// <summary>
    /// One site and bin of an item, with the quantity on hand there.
    /// </summary>
    public class clsItemBin
    {
        public string Site { get; set; }
        public string Bin { get; set; }
        public string SiteBinRefID { get; set; }
        public string QtyOnHand { get; set; }
    }
}
