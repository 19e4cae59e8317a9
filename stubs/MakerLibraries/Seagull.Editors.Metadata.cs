// Stand-in for the maker's managed library namespace Seagull.Editors.Metadata: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Editors.Metadata
{
    public class DocumentMetadata : System.Collections.Generic.Dictionary<string, string>
    {
        public void FromXML(string a0) { }
    }
    public class DocumentMetadataUtility
    {
        public static void RetreiveUserInfoAsync() { }
    }
}
