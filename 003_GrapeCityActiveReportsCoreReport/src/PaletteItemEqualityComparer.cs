/*
 * Compares palette entries by type, data value and colour. Exposes both a single-entry comparer
 * and a list comparer built on it.
 */
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Interactivity;
using GrapeCity.DataVisualization;
using GrapeCity.ActiveReports.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PaletteItemEqualityComparer : IValueEquality<PaletteColor>
	{
		public bool _equalsWith(PaletteColor first, PaletteColor second)
		{

			if (first == second)
			{
				return  true;
			}
			if (first == null || second == null)
			{
				return  false;
			}
			// Colour is checked only once type and data agree; a mismatch in either returns false
			// without comparing colours.
			if (first.type == second.type && DataValueEqualityComparer._dataValueTypeEqualityComparer._equalsWith(first.data, second.data))
			{
				return ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(first.color, second.color);
			}
			return  false;
		}
		public PaletteItemEqualityComparer()
		{
		}
		public static readonly PaletteItemEqualityComparer _paletteItemOptionEqualityComparer = new PaletteItemEqualityComparer();
		/// <summary>
		/// Static fields initialise in textual order, so the item comparer above already exists
		/// when this list comparer is built from it.
		/// </summary>
		public static readonly ListEqualityComparer<PaletteColor> _paletteItemOptionArrayEqualityComparer = new ListEqualityComparer<PaletteColor>(_paletteItemOptionEqualityComparer);
	}
}
