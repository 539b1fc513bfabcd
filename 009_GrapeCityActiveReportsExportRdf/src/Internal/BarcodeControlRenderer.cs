using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Draws barcodes: the box of the item, marked as a barcode; the bars need the barcode engine.
	/// </summary>
	internal sealed class BarcodeControlRenderer : GenericItemRenderer
	{
		public override ControlType GetControlType() => ControlType.Barcode;
	}
}
