// Stand-in for the maker's managed library namespace Seagull.Framework.Utility: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Framework.Utility
{
    public class BtImageBox { }
    public class CultureSupport
    {
        public static void UpdateCurrentUICulture() { }
    }
    public class HelpUtility
    {
        public static string HelpPath { get; set; }
    }
    public class PrinterRedirectionUtility
    {
        public static bool IsPrinterFailover(string a0, object a1) => default;
    }
    public class PrinterUtility
    {
        public static bool IsNativeWasatchPrinter(string a0) => default;
        public static int GetNativeWasatchPrinterOptimizedBatchSize(string a0, int a1, int a2) => default;
        public static bool SubmitNativeWasatchPrintJob(string a0, string a1, int a2, int a3, int a4, int a5) => default;
    }
}
