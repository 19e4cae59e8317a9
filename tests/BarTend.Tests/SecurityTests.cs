/*
 * Checks that SSecurityManagerWrapper passes the session flag and parent window on to
 * SecurityManager, and that without a key its permission and encryption queries answer false or
 * null.
 */
using Seagull.Security;
using Xunit;

public class SecurityTests
{
    [Fact]
    public void SecurityFacadeHandsOnToTheManagerAndKeepsTheCallersSession()
    {
        SSecurityManagerWrapper.SetInteractiveSession(false);
        Assert.False(SecurityManager.InteractiveSession);
        SSecurityManagerWrapper.SetParentWindow(42);
        Assert.Equal(42, SecurityManager.Instance.ParentWindow);
        // Only expected to complete without throwing.
        SSecurityManagerWrapper.RefreshEditionInformation();
    }

    [Fact]
    public void SecurityFacadeAnswersDeniedWithoutAKey()
    {
        Assert.False(SSecurityManagerWrapper.HasPotentialPermission(default(SecurityPermission), true));
        Assert.False(SSecurityManagerWrapper.AllowLoginOverride());
        Assert.False(SSecurityManagerWrapper.EncryptLabelFormats());
        Assert.Null(SSecurityManagerWrapper.EncryptionKey());
        Assert.Null(SSecurityManagerWrapper.FormatEncryptionKeys());
    }
}
