/*
 * Compares two text decoration settings by value. Overline, line-through and underline must each
 * match, and any difference returns false at once.
 */
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization;
using GrapeCity.ActiveReports.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TextDecorationEqualityComparer : IValueEquality<global::TextDecorationOptions>
	{
		public bool _equalsWith(global::TextDecorationOptions first, global::TextDecorationOptions second)
		{

			// Identical references, both null included, are equal; one null alone is not.
			if (first == second)
			{
				return  true;
			}
			if (first == null || second == null)
			{
				return  false;
			}
			{
				// Each flag gets its own block so that firstValue and secondValue can be
				// redeclared for every property.
				var firstValue = first.overline;
				var secondValue = second.overline;
				if ( !(firstValue == secondValue))
				{
					return  false;
				}
			}
			{
				var firstValue = first.lineThrough;
				var secondValue = second.lineThrough;
				if ( !(firstValue == secondValue))
				{
					return  false;
				}
			}
			{
				var firstValue = first.underline;
				var secondValue = second.underline;
				if ( !(firstValue == secondValue))
				{
					return  false;
				}
			}
			return  true;
		}
		public TextDecorationEqualityComparer()
		{
		}
		public static readonly TextDecorationEqualityComparer _textDecorationOptionEqualityComparer = new TextDecorationEqualityComparer();
	}
}
