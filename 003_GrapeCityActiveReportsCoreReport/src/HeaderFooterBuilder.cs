/*
 * Converts chart header and footer definitions into the library's title options. GetHeader and
 * GetFooter set the same fields from an IHeaderFooter and differ only in the option type they
 * return.
 */
using GrapeCity.DataVisualization.Options;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal static class HeaderFooterBuilder
	{
		public static HeaderOption GetHeader(IHeaderFooter content)
		{
			return new HeaderOption
			{
				hAlign = ChartUtility.ParseEnum<HAlign>(content.HAlign.ToString()),
				height = content.Height == null || double.IsNaN(content.Height.Value)
					? null
					: content.Height != null
						? ChartUtility.CreateValueOption((double)content.Height, ValueOptionType.Percentage)
						: null,
				vAlign = ChartUtility.ParseEnum<VAlign>(content.VAlign.ToString()),
				textStyle = StyleConverter.GetTextStyle(content.Style),
				title = content.Title,
				style = StyleConverter.GetElementStyle(content.Style),
				padding = StyleConverter.GetPaddings(content.Style),
			};
		}

		public static TitleOptions GetFooter(IHeaderFooter content)
		{

			// Text style, element style and padding are all derived from the single Style of the
			// content.
			return new TitleOptions
			{
				hAlign = ChartUtility.ParseEnum<HAlign>(content.HAlign.ToString()),
				height = content.Height == null || double.IsNaN(content.Height.Value)
					? null
					: content.Height != null
						? ChartUtility.CreateValueOption((double)content.Height, ValueOptionType.Percentage)
						: null,
				vAlign = ChartUtility.ParseEnum<VAlign>(content.VAlign.ToString()),
				textStyle = StyleConverter.GetTextStyle(content.Style),
				title = content.Title,
				style = StyleConverter.GetElementStyle(content.Style),
				padding = StyleConverter.GetPaddings(content.Style)
			};
		}
	}
}
