using System;
using BarTender.Managed;

static partial class Program
{
    // Script-assistant help text. helptext <help text> [key=string]... (the strings the host loads into its table)
    static unsafe void HelpText(string[] args)
    {
        for (int index = 1; index < args.Length; index++)
        {
            string[] entry = args[index].Split(new[] { '=' }, 2);
            ManagedStrings.GetAllStrings()[entry[0]] = entry[1];
        }
        NativeStringRef data = NativeText.From(args[0]);
        Console.WriteLine(new ScriptAssistantDataFormatter(null, &data, 0).GetText());
        NativeText.Free(ref data);
    }
}
