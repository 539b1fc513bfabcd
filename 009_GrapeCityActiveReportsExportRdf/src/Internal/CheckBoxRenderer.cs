using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Draws check boxes: the box of the item; the layout interfaces give no check state or text.
	/// </summary>
	internal sealed class CheckBoxRenderer : GenericItemRenderer
	{
		public override ControlType GetControlType() => ControlType.Rectangle;
	}
}
