// Stand-in for the maker's managed library namespace BarTender.Managed.FillOptions: plain shapes of what 001 calls; host-side answers return defaults.
namespace BarTender.Managed.FillOptions
{
    public delegate void DelegateShowColorDropDown();
    public class FillOptionsForm
    {
        public BarTender.Managed.DataTypes.WindowWrapper ParentControl { get; set; }
        public string NoColorText { get; set; }
        public System.Windows.Forms.DialogResult ShowDialog(BarTender.Managed.DataTypes.WindowWrapper a0) => default;
        public BarTender.Managed.FillOptions.DelegateShowColorDropDown ShowColorDropDownCallback { get; set; }
        public BarTender.Managed.FillOptions.FillOptionsForm.FillMode Mode { get; set; }
        public enum FillMode { Line }
    }
}
