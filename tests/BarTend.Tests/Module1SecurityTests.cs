using Seagull.PrinterSetup.PrinterSettingsConfiguration;
using Xunit;

// Module1: the security settings answer from the settings service (security off here); every writer is
// refused by the global permission check.
public class Module1SecurityTests
{
    [Fact]
    public void WithSecurityOffNothingIsEncryptedOrRestricted()
    {
        Assert.False(Module1.IsSecurityActive());
        Assert.False(Module1.IsEncryptWhenSavingEnabled());
        Assert.False(Module1.HasUnrestrictedActions());
    }

    [Fact]
    public void ARedirectedPrinterIsFoundAndClearingItIsRefused()
    {
        Assert.False(Module1.HasRedirectedPrinters());
        var printer = new PrinterSettingsPrinter();
        printer.RedirectionSettings.RedirectOnPrinterQueuePaused = true;
        PrintingFeaturesDatabase.PrinterSettings.Printers.Add(printer);
        try
        {
            Assert.True(Module1.HasRedirectedPrinters());
            Module1.ClearPrinterRedirections();
            Assert.True(printer.RedirectionSettings.RedirectOnPrinterQueuePaused);
            Assert.False(printer.RedirectionSettings.RedirectOnPrinterQueuePausedSpecified);
        }
        finally
        {
            PrintingFeaturesDatabase.PrinterSettings.Printers.Remove(printer);
        }
    }

    [Fact]
    public void TheSecurityWritersAreRefusedWithoutTheGlobalPermission()
    {
        Assert.False(Module1.HasGlobalPermission(SSecurityCenterSupport.SecurityPermission.ModifySecurityWindowsUAC, SSecurityCenterSupport.InteractiveType.Interactive, false));
        Assert.False(Module1.HasGlobalPermission(SSecurityCenterSupport.SecurityPermission.ModifyPrintingFeaturesFullUAC, SSecurityCenterSupport.InteractiveType.ModalPromptUserAccountControlSecurity, false));
        // Past the permission it would load the service's document, which holds no security section, and throw.
        Module1.DisableSecurity();
    }
}
