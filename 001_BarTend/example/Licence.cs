/*
 * For each argument, splits off a status number and an optional product key, builds a licence from
 * them and prints what it reports. The native key string is made before the licence and freed only
 * after the licence is disposed.
 */
using System;
using System.Globalization;

static partial class Program
{
    // Licence status. licence <status>[:<product key>]... (status decimal or 0x hex; 0x100 is the release flag)
    static unsafe void Licence(string[] args)
    {
        foreach (string arg in args)
        {
            string[] parts = arg.Split(new[] { ':' }, 2);
            // A "0x" prefix selects hex parsing of the rest, so "0x100" gives 256. Anything else
            // must be decimal, or int.Parse throws.
            int status = parts[0].StartsWith("0x") ? int.Parse(parts[0].Substring(2), NumberStyles.HexNumber) : int.Parse(parts[0]);
            NativeStringRef keyString = NativeText.From(parts.Length > 1 ? parts[1] : "");
            using (SLicense license = new SLicense(status, default(ProductKeyCodeData), (ATL.bi*)&keyString))
            {
                Console.WriteLine($"status {parts[0]}: valid {license.IsValid}, trial {license.IsTrial}, expired {license.IsTrialExpired}, days {license.TrialDaysRemaining}, " +
                    $"edition {license.Edition}, activation {license.ActivationState}, serial number \"{license.SerialNumber}\"");
            }
            NativeText.Free(ref keyString);
        }
    }
}
