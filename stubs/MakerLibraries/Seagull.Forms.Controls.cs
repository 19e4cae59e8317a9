// Stand-in for the maker's managed library namespace Seagull.Forms.Controls: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Forms.Controls
{
    public class ColumnMovedEventArgs { }
    public enum GridViewType { None, Title, Source, VariableData, VisualState, Barcode }
    public class ImageCaptureSettings
    {
        public static Seagull.Forms.Controls.ImageCaptureSettings Deserialize(string a0) => default;
        public bool EnableFaceDetection { get; set; }
    }
    public class RecordPickerColumnInfo { }
}
