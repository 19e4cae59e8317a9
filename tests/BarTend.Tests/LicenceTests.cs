/*
 * Builds SLicense from a status code and a key. Checks which statuses count as licensed, and the
 * serial number, trial state and edition that follow.
 */
using Xunit;

public unsafe class LicenceTests
{
    static SLicense License(int status, string key = "")
    {
        NativeStringRef keyString = NativeText.From(key);
        try
        {
            // The key is passed by address cast to ATL.bi*. It is freed right after the
            // constructor, yet SerialNumber is read later, so SLicense must take its own copy.
            return new SLicense(status, default(ProductKeyCodeData), (ATL.bi*)&keyString);
        }
        finally
        {
            NativeText.Free(ref keyString);
        }
    }

    [Fact]
    public void ALicensedStatusIsNoTrialAndTakesItsSerialNumberFromTheKey()
    {
        SLicense license = License(12, "AB12-CD34-EF56");
        Assert.True(license.IsValid);
        Assert.False(license.IsTrial);
        Assert.False(license.IsTrialExpired);
        // The dashes are dropped: AB12-CD34-EF56 gives AB12CD34EF56.
        Assert.Equal("AB12CD34EF56", license.SerialNumber);
    }

    [Fact]
    public void OnlyStatuses0_6_12_13_14AreLicensedWithOrWithoutTheReleaseFlag()
    {
        for (int status = -1; status <= 16; status++)
        {
            bool licensed = status == 0 || status == 6 || status == 12 || status == 13 || status == 14;
            Assert.Equal(!licensed, License(status).IsTrial);
            // Setting 0x100 over each status from -1 to 16 must not change the outcome. For
            // example, 12 | 0x100 = 268 is still licensed.
            Assert.Equal(!licensed, License(status | 0x100).IsTrial);
        }
    }

    [Fact]
    public void AnyOtherStatusIsATrialThatTheHostLeavesExpired()
    {
        // Status 3 is a trial already expired, with 0 days left and the Evaluation edition.
        SLicense license = License(3);
        Assert.True(license.IsTrial);
        Assert.True(license.IsTrialExpired);
        Assert.Equal(0, license.TrialDaysRemaining);
        Assert.Equal(Seagull.Framework.License.LicenseConstants.Edition.Evaluation, license.Edition);
    }
}
