// Stand-in for the maker's managed library namespace Seagull.PrinterSetup: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.PrinterSetup
{
    public class DefaultPrinterSetupUtility
    {
        public static void StartWatchingPrinterSettingsRegistry(System.Action a0) { }
        public static void StopWatchingPrinterSettingsRegistry() { }
    }
    public class PrintConditionField { }
}
