namespace LabelConnector
{
    /// <summary>
    /// One entry of a field list: its key (a number or an element name) and its readable name.
    /// </summary>
    public class QuickBooksField
    {
        public QuickBooksField(int id, string name) : this(id.ToString(), name) { }
        public QuickBooksField(string id, string name) : this(id, name, string.Empty) { }
        public QuickBooksField(string id, string name, string value)
        {
            ItemFieldID = id;
            ItemFieldName = name;
            ItemFieldValue = value;
        }

        public string ItemFieldID { get; set; }
        public string ItemFieldName { get; set; }
        public string ItemFieldValue { get; set; }
    }
}
