using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Draws charts: the box of the chart (its background and border); the plot itself needs the chart engine's picture of the item, which the layout interfaces do not give.
	/// </summary>
	internal sealed class SvgImageControlRenderer : GenericItemRenderer
	{
		public override ControlType GetControlType() => ControlType.Image;
	}
}
