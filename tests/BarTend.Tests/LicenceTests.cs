using Xunit;

public unsafe class LicenceTests
{
    static SLicense License(int status)
    {
        ATL.bi keyString = default;
        return new SLicense(status, default(ProductKeyCodeData), &keyString);
    }

    [Fact]
    public void AnUnlicensedStatusIsATrialThatTheHostLeavesExpired()
    {
        SLicense license = License(3);
        Assert.True(license.IsValid);
        Assert.True(license.IsTrial);
        Assert.True(license.IsTrialExpired);
        Assert.Equal(0, license.TrialDaysRemaining);
    }
}
