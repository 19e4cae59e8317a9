/*
 * Keeps one HwndSource and one LayerList in static fields shared process-wide.
 */
using BarTender.Managed.Layers;
using System.Windows.Interop;

class LayerListGlobals
{
    public static HwndSource gHwndSource;
    public static LayerList gUserControl;
}
