using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Draws formatted (HTML) text: the box of the item; its content has no text in the layout interfaces.
	/// </summary>
	internal sealed class FormattedTextRenderer : GenericItemRenderer
	{
		public override ControlType GetControlType() => ControlType.TextBox;
	}
}
