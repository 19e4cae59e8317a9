/*
 * Holds one HwndSource and one DocumentMetadataControl in static fields shared by every caller.
 */
using Seagull.Editors.Metadata;
using System.Windows.Interop;

internal class DocumentMetadataControlGlobals
{
	public static HwndSource gHwndSource;

	public static DocumentMetadataControl gUserControl;
}
