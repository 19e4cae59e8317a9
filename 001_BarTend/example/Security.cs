/*
 * Gives the security facade a parent window handle and the interactive flag, then refreshes the
 * edition information. It prints the facade state, one permission checked with and without the
 * login override, and the encryption settings.
 */
using System;
using Seagull.Security;

static partial class Program
{
    // The security facade. security <permission> <parentWindow> <interactive true|false>
    static void Security(string[] args)
    {
        SSecurityManagerWrapper.SetParentWindow((nint)long.Parse(args[1]));
        SSecurityManagerWrapper.SetInteractiveSession(bool.Parse(args[2]));
        SSecurityManagerWrapper.RefreshEditionInformation();
        Console.WriteLine($"parent window {SecurityManager.Instance.ParentWindow}, interactive session {SecurityManager.InteractiveSession}");
        // The permission argument is a decimal integer cast to SecurityPermission, so 3 passes
        // enum value 3 whether or not a member has that value.
        Console.WriteLine($"permission {args[0]}: {SSecurityManagerWrapper.HasPotentialPermission((SecurityPermission)int.Parse(args[0]), false)}, ignoring login override: {SSecurityManagerWrapper.HasPotentialPermission((SecurityPermission)int.Parse(args[0]), true)}");
        Console.WriteLine($"login override {SSecurityManagerWrapper.AllowLoginOverride()}, encrypt label formats {SSecurityManagerWrapper.EncryptLabelFormats()}, active key {SSecurityManagerWrapper.EncryptionKey()?.ToString() ?? "none"}, keys {SSecurityManagerWrapper.FormatEncryptionKeys()?.Count.ToString() ?? "none"}");
    }
}
