using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Draws maps: the box of the item; the map picture needs the map engine.
	/// </summary>
	internal sealed class ImageRenderer2 : GenericItemRenderer
	{
		public override ControlType GetControlType() => ControlType.Image;
	}
}
