/*
 * Compares two IMargins values side by side through NullableNumberEqualityComparer, requiring
 * left, top, right and bottom all to match.
 */
using GrapeCity.DataVisualization.Options;
using GrapeCity.ActiveReports.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class StrokeWidthEqualityComparer : IValueEquality<IMargins>
	{
		public bool _equalsWith(IMargins first, IMargins second)
		{

			// The same reference, or both null, is equal; only one null is unequal.
			if (first == second)
			{
				return  true;
			}
			if (first == null || second == null)
			{
				return  false;
			}
			// Sides are checked in the order left, top, right, bottom, and the first mismatch ends
			// the comparison.
			if ( !NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(first.left, second.left))
			{
				return  false;
			}
			if ( !NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(first.top, second.top))
			{
				return  false;
			}
			if ( !NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(first.right, second.right))
			{
				return  false;
			}
			if ( !NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(first.bottom, second.bottom))
			{
				return  false;
			}
			return  true;
		}
		public StrokeWidthEqualityComparer()
		{
		}
		public static readonly StrokeWidthEqualityComparer _strokeWidthOptionEqualityComparer = new StrokeWidthEqualityComparer();
	}
}
