/*
 * Compares the series-style part of two marker styles: fill and stroke colours, fill and stroke
 * opacity, dash pattern and stroke width. Symbol settings are not looked at.
 */
using GrapeCity.DataVisualization.Options;
using GrapeCity.ActiveReports.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class StyleDataPointStyleEqualityComparer : IValueEquality<IMarkerStyle>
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
			if ( !ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(first.Fill, second.Fill))
			{
				return  false;
			}
			if ( !ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(first.stroke, second.stroke))
			{
				return  false;
			}
			// Lifted == on double? treats two nulls as equal and null against a number as unequal,
			// so an unset opacity matches only another unset one.
			firstValue = first.fillOpacity;
			secondValue = second.fillOpacity;
			if ( !(firstValue == secondValue))
			{
				return  false;
			}
			firstValue = first.strokeOpacity;
			secondValue = second.strokeOpacity;
			if ( !(firstValue == secondValue))
			{
				return  false;
			}
			if (first.strokeDasharray != second.strokeDasharray)
			{
				return  false;
			}
			// Stroke width is the last check, and its result becomes the method's result.
			return StrokeWidthComparer._equalsStrokeWidthOption(first.strokeWidth, second.strokeWidth);
		}
		public StyleDataPointStyleEqualityComparer()
		{
		}
		public static readonly StyleDataPointStyleEqualityComparer _styleDataPointStyleOptionEqualityComparer = new StyleDataPointStyleEqualityComparer();
	}
}
