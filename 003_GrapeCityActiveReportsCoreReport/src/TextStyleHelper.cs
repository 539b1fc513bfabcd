using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Copies the text properties of one style to another.
	/// </summary>
	internal static class TextStyleHelper
	{
		/// <summary>Copies each text property that the source sets; the target keeps its own where the source sets none.</summary>
		public static void CopyTextStyle(Style target, Style source)
		{
			if (target == null || source == null)
				return;
			target.Color = source.Color ?? target.Color;
			target.FontFamily = source.FontFamily ?? target.FontFamily;
			target.FontSize = source.FontSize ?? target.FontSize;
			target.FontStyle = source.FontStyle ?? target.FontStyle;
			target.FontWeight = source.FontWeight ?? target.FontWeight;
			target.TextDecoration = source.TextDecoration ?? target.TextDecoration;
		}
	}
}
