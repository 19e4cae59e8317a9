/*
 * Prints the security settings and records whether changing them is permitted. It then runs the
 * four writers that turn off security, actions, encryption on save and printer redirection, and
 * reprints two settings to show the effect.
 */
using System;

static partial class Program
{
    // Module1: security settings. securitysettings (answers from the security-settings service, then the writers)
    static void SecuritySettings(string[] args)
    {
        Console.WriteLine($"security active {Module1.IsSecurityActive()}, encrypt when saving {Module1.IsEncryptWhenSavingEnabled()}, unrestricted actions {Module1.HasUnrestrictedActions()}, redirected printers {Module1.HasRedirectedPrinters()}");
        // The permission is read before the writers run, so it reflects the settings as they were.
        bool permitted = Module1.HasGlobalPermission(SSecurityCenterSupport.SecurityPermission.ModifySecurityWindowsUAC, SSecurityCenterSupport.InteractiveType.ModalPromptUserAccountControlSecurity, false);
        Module1.DisableSecurity();
        Module1.ClearSecurityActions();
        Module1.DisableEncryptionOnSave();
        Module1.ClearPrinterRedirections();
        Console.WriteLine($"permission to change the security settings {permitted}; security active {Module1.IsSecurityActive()}, redirected printers {Module1.HasRedirectedPrinters()}");
    }
}
