/*
 * Points the host at the scales and scale-models depot files, then prints the default control XML
 * and the default scale. It looks up the properties of each scale in the depot, auto-selects a
 * scale for each settings XML file, and finally runs the setup dialog on the default scale name.
 * One native xml string is reused throughout, freed before each reload and once at the end.
 */
using System;
using System.IO;
using Seagull.Scales;
using Seagull.Scales.Configuration;

static partial class Program
{
    // Scales. scales <scales depot file> <scale models depot file> [scale settings XML file]...
    static unsafe void Scales(string[] args)
    {
        fixed (char* scalesDepot = args[0])
        fixed (char* scaleModelsDepot = args[1])
        {
            Module1.SetScalesDepotLocation(scalesDepot);
            Module1.SetScaleModelsDepotLocation(scaleModelsDepot);
        }
        Console.WriteLine($"depot files: {ScalesDepot.FileName}, {ScaleModelsDepot.FileName}");
        NativeStringRef xml = default;
        Module1.GetDefaultScaleControlXml(&xml);
        Console.WriteLine("default control XML: " + new string(Module1.GetNativeStringBuffer(&xml)));
        ScaleSettings settings = new ScaleSettings();
        ScaleSupport.SetDefaultScaleName(settings);
        Console.WriteLine("default scale: " + settings.ScaleName);
        foreach (ScaleDefinition scale in ScalesDepot.Load(args[0]).Scales)
        {
            ScaleDefinition definition = null;
            ScaleModel model = null;
            IScale protocol = null;
            bool found = ScaleSupport.GetScaleProperties(scale.ScaleName, ref definition, ref model, ref protocol);
            Console.WriteLine($"scale {scale.ScaleName}: properties found {found}, model {model?.ModelName}, protocol {protocol}");
        }
        for (int index = 2; index < args.Length; index++)
        {
            // The previous XML, at first the default control XML, is freed before the string is
            // replaced, so only the last file's string is left for the final free.
            NativeText.Free(ref xml);
            xml = NativeText.From(File.ReadAllText(args[index]));
            bool selected = Module1.AutoSelectScaleNative(&xml);
            Console.WriteLine($"{args[index]}: auto-selected {selected}, scale {ScaleSettings.Deserialize(new string(Module1.GetNativeStringBuffer(&xml))).ScaleName}");
            // The file is read a second time as a pinned string, because HasInputControls takes a
            // char pointer rather than the native string the auto-selection result is read from.
            fixed (char* text = File.ReadAllText(args[index]))
            {
                Console.WriteLine($"{args[index]}: capture/tare/clear-tare controls {ScaleSupport.HasInputControls(text)}");
            }
        }
        NativeStringRef chosen = NativeText.From(settings.ScaleName);
        Console.WriteLine($"setup dialog: {Module1.ShowScaleSetupDialogNative(null, &chosen)}, scale {new string(Module1.GetNativeStringBuffer(&chosen))}");
        NativeText.Free(ref chosen);
        NativeText.Free(ref xml);
    }
}
