using System.Collections.Generic;

namespace LabelConnector
{
    /// <summary>
    /// One item of the item list for label printing. The print methods read values by reflection
    /// (lower-case names first) and custom fields from CustomItem, keyed by upper-case field name.
    /// </summary>
    public class clsItemDetails
    {
        public string itemname { get; set; }
        public string subitemof { get; set; }
        public string description { get; set; }
        public string purchasedesc { get; set; }
        public string salesprice { get; set; }
        public Dictionary<string, string> CustomItem { get; set; } = new Dictionary<string, string>();
    }
}
