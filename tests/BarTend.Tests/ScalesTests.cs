/*
 * Tests scale lookup and selection against XML depot files written to a per-instance temp folder.
 * SetDepots hands Module1 the scales and models depot paths as pinned char pointers, and the
 * lookups and auto-selection then read those files. A scale resolves only when the models depot
 * lists its model, so Shipping is the default and the auto-selected scale while Lab is refused.
 * Unreadable depots leave a name unchanged and make selection fail. HasInputControls is true when
 * any of three appearance buttons is shown.
 */
using System.IO;
using Seagull.Scales;
using Seagull.Scales.Configuration;
using Xunit;

public unsafe class ScalesTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets its own random folder and depot
    /// files never collide.
    /// </summary>
    readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    string Write(string name, string xml)
    {
        string path = Path.Combine(folder, name);
        File.WriteAllText(path, xml);
        return path;
    }

    void SetDepots(string scales, string models)
    {
        // Both strings stay pinned while the two setters run.
        fixed (char* scalesFile = scales)
        fixed (char* modelsFile = models)
        {
            Module1.SetScalesDepotLocation(scalesFile);
            Module1.SetScaleModelsDepotLocation(modelsFile);
        }
    }

    /// <summary>
    /// Builds minimal ScaleSettings XML; appearance holds inner elements such as one button flag,
    /// and empty means no buttons are shown.
    /// </summary>
    static string Settings(string scaleName, string appearance = "") =>
        $"<ScaleSettings><ScaleName>{scaleName}</ScaleName><ScaleAppearanceSettings>{appearance}</ScaleAppearanceSettings></ScaleSettings>";

    [Fact]
    public void ScalesComeFromTheDepotFiles()
    {
        SetDepots(Write("scales.xml", "<ScalesDepot><Scales><ScaleDefinition><ScaleName>Shipping</ScaleName><ModelName>Bench</ModelName></ScaleDefinition>" +
            "<ScaleDefinition><ScaleName>Lab</ScaleName><ModelName>Gone</ModelName></ScaleDefinition></Scales></ScalesDepot>"),
            Write("models.xml", "<ScaleModelsDepot><Models><ScaleModel><ModelName>Bench</ModelName></ScaleModel></Models></ScaleModelsDepot>"));

        NativeStringRef xml = default;
        Module1.GetDefaultScaleControlXml(&xml);
        // The filled native string's buffer is read back and deserialized as ScaleSettings XML.
        ScaleSettings defaults = ScaleSettings.Deserialize(new string(Module1.GetNativeStringBuffer(&xml)));
        Assert.Equal("Shipping", defaults.ScaleName);
        Assert.False(defaults.ScaleAppearanceSettings.ShowCaptureButton);

        ScaleDefinition definition = null;
        ScaleModel model = null;
        IScale protocol = null;
        Assert.True(ScaleSupport.GetScaleProperties("Shipping", ref definition, ref model, ref protocol));
        Assert.Equal("Bench", model.ModelName);
        // A scale whose model the models depot lacks has no properties.
        Assert.False(ScaleSupport.GetScaleProperties("Lab", ref definition, ref model, ref protocol));
        // The failed lookup is expected to leave the ref arguments holding the earlier Shipping
        // values.
        Assert.Equal("Shipping", definition.ScaleName);

        // The buffer is freed before xml is reused for the next input.
        NativeText.Free(ref xml);
        xml = NativeText.From(Settings("Retired"));
        // Retired isn't in the depot, so it is replaced in place with Shipping and the call
        // returns true; Lab exists but lacks a model, so selection returns false.
        Assert.True(Module1.AutoSelectScaleNative(&xml));
        Assert.Equal("Shipping", ScaleSettings.Deserialize(new string(Module1.GetNativeStringBuffer(&xml))).ScaleName);
        NativeText.Free(ref xml);
        xml = NativeText.From(Settings("Lab"));
        Assert.False(Module1.AutoSelectScaleNative(&xml));
        NativeText.Free(ref xml);
    }

    [Fact]
    public void WithoutReadableDepotsNothingIsSelectedOrFound()
    {
        // Neither path exists, so both depots are unreadable.
        SetDepots(Path.Combine(folder, "none.xml"), Path.Combine(folder, "none either.xml"));
        ScaleDefinition definition = null;
        ScaleModel model = null;
        IScale protocol = null;
        Assert.False(ScaleSupport.GetScaleProperties("Shipping", ref definition, ref model, ref protocol));
        ScaleSettings settings = new ScaleSettings { ScaleName = "Mine" };
        // With no depot there is no default, so the name already set stays.
        ScaleSupport.SetDefaultScaleName(settings);
        Assert.Equal("Mine", settings.ScaleName);
        NativeStringRef xml = NativeText.From(Settings("Retired"));
        Assert.False(Module1.AutoSelectScaleNative(&xml));
        NativeText.Free(ref xml);
    }

    [Fact]
    public void AnyOfCaptureTareOrClearTareCountsAsInputControls()
    {
        // Each flag is set alone to show that any one of them is enough.
        foreach (string button in new[] { "ShowCaptureButton", "ShowTareButton", "ShowClearTareWeightButton" })
        {
            fixed (char* xml = Settings("Lab", $"<{button}>true</{button}>"))
            {
                Assert.True(ScaleSupport.HasInputControls(xml));
            }
        }
        fixed (char* xml = Settings("Lab"))
        {
            Assert.False(ScaleSupport.HasInputControls(xml));
        }
        // Empty XML is expected to give false rather than throw.
        fixed (char* empty = "")
        {
            Assert.False(ScaleSupport.HasInputControls(empty));
        }
    }
}
