/*
 * Compares two padding values side by side. They are equal only when left, top, right and bottom
 * all match under ValueEqualityComparer, which checks each side's type and number.
 */
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization;
using GrapeCity.ActiveReports.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PaddingEqualityComparer : IValueEquality<PaddingOption3>
	{
		public bool _equalsWith(PaddingOption3 first, PaddingOption3 second)
		{

			// Identical references, or both null, are equal; a single null is not.
			if (first == second)
			{
				return  true;
			}
			if (first == null || second == null)
			{
				return  false;
			}
			if ( !ValueEqualityComparer._defaultEqualityComparer._equalsWith(first.left, second.left))
			{
				return  false;
			}
			if ( !ValueEqualityComparer._defaultEqualityComparer._equalsWith(first.top, second.top))
			{
				return  false;
			}
			if ( !ValueEqualityComparer._defaultEqualityComparer._equalsWith(first.right, second.right))
			{
				return  false;
			}
			if ( !ValueEqualityComparer._defaultEqualityComparer._equalsWith(first.bottom, second.bottom))
			{
				return  false;
			}
			// Reached only after all four sides agree.
			return  true;
		}
		public PaddingEqualityComparer()
		{
		}
		public static readonly PaddingEqualityComparer _paddingOptionEqualityComparer = new PaddingEqualityComparer();
	}
}
