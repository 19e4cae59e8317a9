/*
 * Prints how the product key reads and what the licensing service reports, then queries a set of
 * licence and permission gates with default-valued control data. The key's native string is freed
 * right after its single use.
 */
using System;

static partial class Program
{
    // Module1: licensing service and gates. licensing <product key> [label file path]
    static unsafe void Licensing(string[] args)
    {
        NativeStringRef key = NativeText.From(args[0]);
        Console.WriteLine($"product key {Module1.ProductKeyToString((ATL.NativeStringRef*)&key)}");
        NativeText.Free(ref key);
        Console.WriteLine($"licensing service available {Module1.IsLicensingServiceAvailable()}, known services {Module1.CountKnownServices()}, local service {Module1.FindLocalLicensingService()?.ToString() ?? "none"}");
        DropdownRecordPickerControlData dropdown = default;
        RecordPickerControlData picker = default;
        // Without a second argument the permission check runs against "label.btw". The path
        // pointer is valid only inside this fixed block.
        fixed (char* path = args.Length > 1 ? args[1] : "label.btw")
        {
            Console.WriteLine($"trial restricted {Module1.IsRestrictedByTrial(&dropdown)}, enabled for edition {Module1.IsEnabledForEdition(&dropdown, uint.MaxValue)}, record picker locked {Module1.IsRecordPickerLocked(&picker)}, "
                + $"feature level {(int)Module1.GetFeatureEditionLevel(TrialFeaturesManager.FeatureId.DatafileReadOnly)}, licensed feature {Module1.HasLicensedFeature(TrialFeaturesManager.FeatureId.Connections_All)}, "
                + $"OEM licence {Module1.IsOemLicenseValid()}, activation wizard needed {Module1.NeedsActivationWizard(null)}, file permission {Module1.HasFilePermission(path, SSecurityCenterSupport.SecurityPermission.ModifySecurityWindowsUAC, SSecurityCenterSupport.InteractiveType.Interactive, false)}");
        }
    }
}
