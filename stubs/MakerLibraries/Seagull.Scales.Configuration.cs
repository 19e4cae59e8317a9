// Stand-in for the maker's managed library namespace Seagull.Scales.Configuration: plain shapes of what 001 calls; host-side answers return defaults.
// Scale settings and the depot files are read and written as plain XML of the members 001 uses.
namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// Both depot Load methods go through the internal Xml helper, which runs XmlSerializer on a
    /// StreamReader, so a missing file or malformed XML throws; ScalesDepot.Validate always answers
    /// false and InitializeHelpPath does nothing.
    /// </summary>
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
        public System.Collections.Generic.List<Seagull.Scales.ScaleModel> Models { get; } = new System.Collections.Generic.List<Seagull.Scales.ScaleModel>();
        public static ScaleModelsDepot Load(string fileName) => Xml.Load<ScaleModelsDepot>(fileName);
    }
    public class ScalesDepot
    {
        public static string FileName { get; set; }
        public System.Collections.Generic.List<Seagull.Scales.ScaleDefinition> Scales { get; } = new System.Collections.Generic.List<Seagull.Scales.ScaleDefinition>();
        public bool Validate(Seagull.Scales.Configuration.ScaleModelsDepot a0) => default;
        public static ScalesDepot Load(string fileName) => Xml.Load<ScalesDepot>(fileName);
        public void Save(string fileName) { using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fileName)) new System.Xml.Serialization.XmlSerializer(typeof(ScalesDepot)).Serialize(writer, this); }
    }
    public class ScaleSettings
    {
        public static Seagull.Scales.Configuration.ScaleSettings Deserialize(string a0) => (ScaleSettings)new System.Xml.Serialization.XmlSerializer(typeof(ScaleSettings)).Deserialize(new System.IO.StringReader(a0));
        public string Serialize() { System.IO.StringWriter writer = new System.IO.StringWriter(); new System.Xml.Serialization.XmlSerializer(typeof(ScaleSettings)).Serialize(writer, this); return writer.ToString(); }
        public ScaleAppearanceSettings ScaleAppearanceSettings { get; set; }
        public string ScaleName { get; set; }
    }
    // The maker's scale setup dialog: no window opens here, so it answers cancelled.
    public class ScaleSetupDialog
    {
        public string SelectedScaleName { get; set; }
        public bool ShowDialog(System.IntPtr parent) => default;
    }
    static class Xml
    {
        internal static T Load<T>(string fileName) { using (System.IO.StreamReader reader = new System.IO.StreamReader(fileName)) return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(reader); }
    }
}
