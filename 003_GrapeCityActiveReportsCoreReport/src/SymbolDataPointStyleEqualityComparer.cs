/*
 * Compares only the symbol settings of two marker styles: symbol fill and stroke colour, size,
 * opacity, stroke opacity, dash pattern and stroke width. Fill, stroke and other series-style
 * properties play no part, so two styles that differ only there compare equal.
 */
using GrapeCity.DataVisualization.Options;
using GrapeCity.ActiveReports.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SymbolDataPointStyleEqualityComparer : IValueEquality<IMarkerStyle>
	{
		public bool _equalsWith(IMarkerStyle first, IMarkerStyle second)
		{

			double? secondValue;
			double? firstValue;
			if (first == second)
			{
				return  true;
			}
			if (first == null || second == null)
			{
				return  false;
			}
			if ( !ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(first.symbolFill, second.symbolFill))
			{
				return  false;
			}
			if ( !ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(first.symbolStroke, second.symbolStroke))
			{
				return  false;
			}
			// firstValue and secondValue are reused for each double? property. With the lifted ==,
			// sizes 4 and 4 match, while 4 and null do not.
			firstValue = first.symbolSize;
			secondValue = second.symbolSize;
			if ( !(firstValue == secondValue))
			{
				return  false;
			}
			firstValue = first.symbolOpacity;
			secondValue = second.symbolOpacity;
			if ( !(firstValue == secondValue))
			{
				return  false;
			}
			firstValue = first.symbolStrokeOpacity;
			secondValue = second.symbolStrokeOpacity;
			if ( !(firstValue == secondValue))
			{
				return  false;
			}
			if (first.symbolStrokeDasharray != second.symbolStrokeDasharray)
			{
				return  false;
			}
			firstValue = first.symbolStrokeWidth;
			secondValue = second.symbolStrokeWidth;
			// Stroke width is compared last and decides the result once all other checks pass.
			return  (firstValue == secondValue);
		}
		public SymbolDataPointStyleEqualityComparer()
		{
		}
		public static readonly SymbolDataPointStyleEqualityComparer _symbolDataPointStyleOptionEqualityComparer = new SymbolDataPointStyleEqualityComparer();
	}
}
