using System;

static partial class Program
{
    // Fonts. fonts <faceName> <height> <weight> <italic 0|1> [otherFaceName...]: the font the host's LOGFONT gives,
    // its WinForms font, and whether it equals the same LOGFONT under each other face name.
    static unsafe void Fonts(string[] args)
    {
        SDotNetFont font = FontOf(args[0], int.Parse(args[1]), int.Parse(args[2]), byte.Parse(args[3]));
        Console.WriteLine($"font '{font.lfFaceName}': height {font.lfHeight}, weight {font.lfWeight}, italic {font.lfItalic}");
        System.Drawing.Font converted = font.ToFont((nk*)null);
        Console.WriteLine(converted == null ? "ToFont: none" : $"ToFont: {converted.SizeInPoints} pt, {converted.Style}");
        for (int i = 4; i < args.Length; i++)
        {
            Console.WriteLine($"equals '{args[i]}': {font.Equals(FontOf(args[i], font.lfHeight, font.lfWeight, font.lfItalic))}");
        }
    }

    static unsafe SDotNetFont FontOf(string faceName, int height, int weight, byte italic)
    {
        tagLOGFONTW logfont = default;
        logfont.lfHeight = height;
        logfont.lfWeight = weight;
        logfont.lfItalic = italic;
        for (int i = 0; i < faceName.Length && i < 31; i++)
        {
            logfont.lfFaceName[i] = faceName[i];
        }
        return new SDotNetFont(&logfont);
    }
}
