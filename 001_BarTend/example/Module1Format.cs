/*
 * Converts the format, the specifier letters and the number text to native strings. It prints the
 * format checks and the number parsed by culture and as a decimal, then frees all three. args[3]
 * must parse as an integer culture id.
 */
using System;

static partial class Program
{
    // Module1: format and data helpers. format <format> <specifier letters> <number text> <culture id>
    static unsafe void Format(string[] args)
    {
        NativeStringRef format = NativeText.From(args[0]), specifiers = NativeText.From(args[1]), number = NativeText.From(args[2]);
        Console.WriteLine($"format {args[0]}: has one of [{args[1]}] {Module1.HasFormatSpecifier(&format, &specifiers)}, as a date pattern {Module1.ConvertDateFormatSpecifier(args[0])}");
        Console.WriteLine($"number {args[2]}: in culture {args[3]} {Module1.ParseCultureDouble(&number, int.Parse(args[3]))}, a decimal {Module1.TryParseDecimal(&number)}");
        NativeText.Free(ref format);
        NativeText.Free(ref specifiers);
        NativeText.Free(ref number);
    }
}
