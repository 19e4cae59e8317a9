using System;
using System.Globalization;

static partial class Program
{
    // Job 1: licence status. licence <status>... (decimal or 0x hex; 0x100 is the release flag)
    static unsafe void Licence(string[] args)
    {
        foreach (string arg in args)
        {
            int status = arg.StartsWith("0x") ? int.Parse(arg.Substring(2), NumberStyles.HexNumber) : int.Parse(arg);
            ATL.bi keyString = default;
            using (SLicense license = new SLicense(status, default(ProductKeyCodeData), &keyString))
            {
                Console.WriteLine($"status {arg}: valid {license.IsValid}, trial {license.IsTrial}, expired {license.IsTrialExpired}, days {license.TrialDaysRemaining}, edition {license.Edition}, activation {license.ActivationState}");
            }
        }
    }
}
