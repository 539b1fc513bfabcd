/*
 * Extends the render context with a method that builds a tablix's nested row and cell layout by
 * handing both to a new layout builder per call.
 */
namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks {
	internal static class TablixLayoutExtensions {
		public static LayoutList<LayoutList<LayoutCell>> TablixLayout(this RenderContext context, GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix.ITablix tablix) {
			TablixLayoutBuilder builder = new TablixLayoutBuilder(context, tablix);
			return builder.BuildLayout();
		}
	}
}
