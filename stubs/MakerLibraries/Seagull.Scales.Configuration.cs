// Stand-in for the maker's managed library namespace Seagull.Scales.Configuration: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Scales.Configuration
{
    public class HelpUtility
    {
        public static void InitializeHelpPath(string a0) { }
    }
    public class ScaleAppearanceSettings
    {
        public bool ShowCaptureButton { get; set; }
        public bool ShowTareButton { get; set; }
        public bool ShowClearTareWeightButton { get; set; }
    }
    public class ScaleControl { }
    public class ScaleModelsDepot
    {
        public static string FileName { get; set; }
    }
    public class ScalesDepot
    {
        public static string FileName { get; set; }
        public System.Collections.Generic.List<ScaleSettings> Scales { get; } = new System.Collections.Generic.List<ScaleSettings>();
        public bool Validate(Seagull.Scales.Configuration.ScaleModelsDepot a0) => default;
    }
    public class ScaleSettings
    {
        public static Seagull.Scales.Configuration.ScaleSettings Deserialize(string a0) => default;
        public ScaleAppearanceSettings ScaleAppearanceSettings { get; set; }
        public string ScaleName { get; set; }
    }
}
