/*
 * Produces the palette color list for a chart, either from its custom color strings or from a
 * named palette looked up by name in PaletteProvider. Each color string is wrapped in a
 * PaletteItem.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal static class PaletteOptions
	{
		private static PaletteColor GetColorOption(string color)
		{
			return new PaletteItem()
			{
				color = ChartUtility.CreateColorOption(color)
			};
		}

		public static List<PaletteColor> GetPallete(IChart chart)
		{
			if (chart.Palette == Definition.ChartPalette.Custom)
			{
				// A custom palette that is null or has only null or empty entries falls back to
				// Office colors. Otherwise every entry is converted, including any empty ones.
				if (chart.CustomPalette == null ||
				    !chart.CustomPalette.Any(x => !string.IsNullOrEmpty(x)))
				{
					return GetPaletteColors(Definition.ChartPalette.Office);
				}
				return chart.CustomPalette.Select(c => GetColorOption(c)).ToList();
			}

			return GetPaletteColors(chart.Palette);
		}

		internal static List<PaletteColor> GetPaletteColors(Definition.ChartPalette chartPalette)
		{
			var chartColors = PaletteProvider.getPaletteColors(chartPalette.ToString());

			// A palette name the provider does not resolve yields null rather than an empty list.
			if (chartColors == null)
			{
				return null;
			}

			return chartColors.Select(c => GetColorOption(c)).ToList();
		}
	}
}
