// Stand-in for the maker's managed library namespace BarTender.Managed.ConditionalPrinting: plain shapes of what 001 calls; host-side answers return defaults.
namespace BarTender.Managed.ConditionalPrinting
{
    public enum DbOperator { In, NotIn, Contains, EndsWith, StartWith, NotContains, NotEqualTo, Between, NotBetween }
    public class SqlParserComponents
    {
        public System.Collections.Generic.List<Seagull.Data.QueryDataInfo> Queries { get; set; }
    }
}
