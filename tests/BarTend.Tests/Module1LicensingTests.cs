/*
 * Checks Module1's licensing answers with no licensing service running, and its licence gates, all
 * of which deny. The Service and Printer helpers build service records in memory. That lets
 * HasOnlyPrinterBasedLicenses and IsLicenseNotActivated be judged on their inputs alone, while
 * service discovery finds nothing. The last test saves database setup into a document and checks
 * that a server name change leaves it as it was.
 */
using System.Collections.Generic;
using Seagull.Data.Core;
using Seagull.Data.XmlSerialization;
using Seagull.License;
using Seagull.Services.Licensing;
using Xunit;

// Module1: the licensing service's answers (no service runs here) and the licence, trial, edition,
// feature and permission gates, which all answer denied.
public unsafe class Module1LicensingTests
{
    static LicensingServiceInfoEx Service(bool running, params LicenseInfo[] licenses)
    {
        // AddRange relies on a new SettingInfo already holding a LicenseInfos list. A record built
        // without SettingInfo models a service that has no settings.
        var service = new LicensingServiceInfoEx { ServiceInfo = new ServiceInfo { Running = running }, SettingInfo = new SettingInfo() };
        service.SettingInfo.LicenseInfos.AddRange(licenses);
        return service;
    }

    /// <summary>
    /// Every printer licence is valid with version 113, so two of them differ only by key code.
    /// </summary>
    static LicenseInfo Printer(int key) => new LicenseInfo { IsValid = true, IsPrinterBasedLicense = true, ProductKeyCode = key, Version = 113 };

    [Fact]
    public void NoLicensingServiceAnswersSoNoneIsKnownOrPaired()
    {
        Assert.False(Module1.IsLicensingServiceAvailable());
        Assert.Equal(0, Module1.CountKnownServices());
        Assert.Null(Module1.FindLocalLicensingService());
        // Stopped services and services without settings are skipped, and no edition converts to a supported one here.
        var services = new List<LicensingServiceInfoEx> { Service(false, Printer(1)), new LicensingServiceInfoEx { ServiceInfo = new ServiceInfo { Running = true } }, Service(true, Printer(2)) };
        // The running service with settings and a printer licence also pairs with nothing, so the
        // result is empty.
        Assert.Empty(Module1.PairLicensesWithServices(services));
    }

    [Fact]
    public void AServiceHasOnlyPrinterBasedLicensesWhenEveryOneIs()
    {
        // True only when there is at least one licence and all of them are printer-based. A mixed
        // list, an empty list and a missing SettingInfo all give false.
        Assert.True(Module1.HasOnlyPrinterBasedLicenses(Service(true, Printer(1), Printer(2))));
        Assert.False(Module1.HasOnlyPrinterBasedLicenses(Service(true, Printer(1), new LicenseInfo { IsValid = true })));
        Assert.False(Module1.HasOnlyPrinterBasedLicenses(Service(true)));
        Assert.False(Module1.HasOnlyPrinterBasedLicenses(new LicensingServiceInfoEx()));
    }

    [Fact]
    public void ALicenseIsNotActivatedWhenInvalidOrBothStatusBitsAreSet()
    {
        Assert.True(Module1.IsLicenseNotActivated(new LicenseInfo { IsValid = false }));
        // KeyStatus 6 has both bits 2 and 4 set (6 = 2 | 4), so it counts as not activated; 2
        // alone does not.
        Assert.True(Module1.IsLicenseNotActivated(new LicenseInfo { IsValid = true, KeyStatus = 6 }));
        Assert.False(Module1.IsLicenseNotActivated(new LicenseInfo { IsValid = true, KeyStatus = 2 }));
    }

    [Fact]
    public void TheTrialEditionFeatureAndPermissionGatesAnswerDenied()
    {
        DropdownRecordPickerControlData dropdown = default;
        RecordPickerControlData picker = default;
        // Default control data is enough, because every gate denies. Each one answers restricted,
        // not enabled even for edition mask uint.MaxValue, locked, feature level -1, unlicensed,
        // no valid OEM licence, or wizard needed.
        Assert.True(Module1.IsRestrictedByTrial(&dropdown));
        Assert.False(Module1.IsEnabledForEdition(&dropdown, uint.MaxValue));
        Assert.True(Module1.IsRecordPickerLocked(&picker));
        Assert.Equal(-1, (int)Module1.GetFeatureEditionLevel(TrialFeaturesManager.FeatureId.DatafileReadOnly));
        Assert.False(Module1.HasLicensedFeature(TrialFeaturesManager.FeatureId.Connections_All));
        Assert.False(Module1.IsOemLicenseValid());
        Assert.True(Module1.NeedsActivationWizard(null));
        // fixed pins the literal so its characters can be passed as a char pointer.
        fixed (char* path = "label.btw")
        {
            Assert.False(Module1.HasFilePermission(path, SSecurityCenterSupport.SecurityPermission.ModifySecurityWindowsUAC, SSecurityCenterSupport.InteractiveType.Interactive, false));
        }
    }

    [Fact]
    public void AServerNameChangeIsRefusedBySecurityCenterAccess()
    {
        FormatDoc doc = default;
        var setup = new DatabaseSetupData
        {
            DatabaseConnections = new List<DatabaseConnectionData> { new DatabaseConnectionData { Name = "Stock", Type = ConnectionType.Access, ConnectionString = "Server=old" } },
            RecordSets = new List<Seagull.Data.RecordSetData> { new Seagull.Data.RecordSetData { Name = "Stock", Connection = "Stock" } }
        };
        // The setup is saved into a default FormatDoc so the update has a connection named Stock
        // to find.
        Module1.DatabaseSetupData_Save(&doc, setup, null);
        NativeStringRef name = NativeText.From("Stock"), server = NativeText.From("new");
        Module1.UpdateServerNameAndCredentials(&doc, (ATL.NativeStringRef*)&name, (ATL.NativeStringRef*)&server);
        // The change is refused, so the stored connection string still reads Server=old.
        Assert.Equal("Server=old", Module1.DatabaseSetupData_GetFromFormat(&doc).DatabaseConnections[0].ConnectionString);
        NativeText.Free(ref name);
        NativeText.Free(ref server);
    }
}
