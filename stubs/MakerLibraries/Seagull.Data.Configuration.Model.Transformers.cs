// Stand-in for the maker's managed library namespace Seagull.Data.Configuration.Model.Transformers: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Data.Configuration.Model.Transformers
{
    public class DbDataTransformer
    {
        public static Seagull.Data.XmlSerialization.DatabaseSetupData XmlToDatabaseSetupData(string a0) => default;
    }
    public class LocalizationUtility
    {
        public static string ExtractNumericSuffix(string a0) => default;
        public static string ExtractLocalizedNamePrefix(string a0) => default;
    }
}
