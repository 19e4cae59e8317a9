// Stand-in for the maker's managed library namespace Seagull.Data.Configuration.Model.Transformers: plain shapes of what 001 calls; host-side answers return defaults; a setup is read from its XML and generated column names are split for real.
namespace Seagull.Data.Configuration.Model.Transformers
{
    public class DbDataTransformer
    {
        // Reads the setup's XML (the serialized DatabaseSetupData); null when it does not parse.
        public static Seagull.Data.XmlSerialization.DatabaseSetupData XmlToDatabaseSetupData(string xml)
        {
            try { return (Seagull.Data.XmlSerialization.DatabaseSetupData)new System.Xml.Serialization.XmlSerializer(typeof(Seagull.Data.XmlSerialization.DatabaseSetupData)).Deserialize(new System.IO.StringReader(xml)); }
            catch (System.InvalidOperationException) { return null; }
        }
    }
    public class LocalizationUtility
    {
        // A generated column name is a prefix followed by its number ("Field 12"): the trailing digits, and what stands before them.
        static int SuffixStart(string name) { int i = name?.Length ?? 0; while (i > 0 && char.IsDigit(name[i - 1])) i--; return i; }
        public static string ExtractNumericSuffix(string name) => name?.Substring(SuffixStart(name));
        public static string ExtractLocalizedNamePrefix(string name) => name?.Substring(0, SuffixStart(name));
    }
}
