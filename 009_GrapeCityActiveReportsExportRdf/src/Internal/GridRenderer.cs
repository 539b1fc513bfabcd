using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Draws tables, matrices and tablixes: the box of the region; its cells are its child areas, drawn after it.
	/// </summary>
	internal sealed class GridRenderer : GenericItemRenderer
	{
		public override ControlType GetControlType() => ControlType.Rectangle;
	}
}
