using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Draws custom report items: the box of the item.
	/// </summary>
	internal sealed class CustomItemRenderer : GenericItemRenderer
	{
		public override ControlType GetControlType() => ControlType.Rectangle;
	}
}
