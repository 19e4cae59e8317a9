// Stand-in for the maker's managed library namespace Seagull.PrinterSetup.PrinterSettingsConfiguration: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.PrinterSetup.PrinterSettingsConfiguration
{
    public class PrinterSettings
    {
        public System.Collections.Generic.List<PrinterSettingsPrinter> Printers { get; } = new System.Collections.Generic.List<PrinterSettingsPrinter>();
    }
    public class PrinterSettingsPrinter
    {
        public Seagull.PrinterSetup.PrinterSettingsConfiguration.RedirectionSettings RedirectionSettings { get; set; } = new Seagull.PrinterSetup.PrinterSettingsConfiguration.RedirectionSettings();
    }
    public class PrintingFeaturesDatabase
    {
        public static void Reload() { }
        public static void Save() { }
        public static bool IsThermalPrinter(string a0, string a1) => default;
        public static bool IsCDPrinter(string a0, string a1) => default;
        public static bool IsPagePrinter(string a0, string a1) => default;
        public static bool IsRollPrinter(string a0, string a1) => default;
        public static bool IsCardPrinter(string a0, string a1) => default;
        public static bool IsCopyIncapablePrinter(string a0, string a1) => default;
        public static bool IsEPDIPrinterModel(string a0) => default;
        public static bool ForceUseLeadTools(string a0) => default;
        public static bool IgnoreReportedPageSizes(string a0, string a1) => default;
        public static bool NewDeviceContextNeeded(string a0, string a1) => default;
        public static bool GetDotSizeNeedsResIndex(string a0) => default;
        public static int GetVerifierInstanceID(string a0) => default;
        public static bool IsPrinterMarkedAsPreventUsage(string a0) => default;
        public static Seagull.PrinterSetup.PrinterSettingsConfiguration.PrinterSettings PrinterSettings { get; set; } = new Seagull.PrinterSetup.PrinterSettingsConfiguration.PrinterSettings();
    }
    public class RedirectionSettings
    {
        public bool RedirectOnPrinterInErrorState { get; set; }
        public bool RedirectOnPrinterOffline { get; set; }
        public bool RedirectOnPrinterQueuePaused { get; set; }
        public bool RedirectOnPrinterInErrorStateSpecified { get; set; }
        public bool RedirectOnPrinterOfflineSpecified { get; set; }
        public bool RedirectOnPrinterQueuePausedSpecified { get; set; }
    }
}
