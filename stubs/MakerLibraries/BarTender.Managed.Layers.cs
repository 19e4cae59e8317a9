// Stand-in for the maker's managed library namespace BarTender.Managed.Layers: plain shapes of what 001 calls; host-side answers return defaults.
namespace BarTender.Managed.Layers
{
    public class LayerList
    {
        public LayerCollection Layers { get; } = new LayerCollection();
        public int ActiveLayerIndex { get; set; }
        public void RefreshToolbar() { }
        public void DispatcherInvoke() { }
        public int LayerCount { get; set; }
        public void BeginRenameMode() { }
        public void ScrollIntoView(int a0) { }
        public void UpdateLayerHeadersShown() { }
        public int ActiveLayer { get; set; }
    }
    public class Layer
    {
        public System.Guid Id { get; set; }
    }
    // Layers in order; also looked up by id (null when no layer has it).
    public class LayerCollection : System.Collections.ObjectModel.Collection<Layer>
    {
        public Layer this[System.Guid id] { get { foreach (Layer layer in this) if (layer.Id == id) return layer; return null; } }
    }
    public class LayerPropertiesForm { }
}
