/*
 * Decides whether two legend layout settings are equal by value. It checks position, alignment,
 * orientation and padding in turn and stops at the first difference.
 */
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Interactivity;
using GrapeCity.DataVisualization;
using GrapeCity.ActiveReports.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LegendsEqualityComparer : IValueEquality<ILayoutOptions>
	{
		public bool _equalsWith(ILayoutOptions first, ILayoutOptions second)
		{

			// The same reference, including both null, counts as equal; exactly one null counts as
			// unequal.
			if (first == second)
			{
				return  true;
			}
			if (first == null || second == null)
			{
				return  false;
			}
			if ( !NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(first.left, second.left))
			{
				return  false;
			}
			// Horizontal alignment is compared only when no explicit left is set, and since the
			// lefts already matched, both are null here. With left 10 on both sides, differing
			// groupHAlign values are ignored.
			if (first.left == null)
			{
				{
					{
						{
							{
								{
									var firstHAlign = first.groupHAlign;
									var secondHAlign = second.groupHAlign;
									if ( !(firstHAlign == secondHAlign))
									{
										return  false;
									}
								}
							}
						}
					}
				}
			}
			if ( !NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(first.top, second.top))
			{
				return  false;
			}
			// The same rule applies vertically: groupVAlign matters only when top is null on both
			// sides.
			if (first.top == null)
			{
				{
					{
						var firstVAlign = first.groupVAlign;
						var secondVAlign = second.groupVAlign;
						if ( !(firstVAlign == secondVAlign))
						{
							return  false;
						}
					}
				}
			}
			{
				var firstOrientation = first.groupOrientation;
				var secondOrientation = second.groupOrientation;
				if ( !(firstOrientation == secondOrientation))
				{
					return  false;
				}
			}
			return PaddingEqualityComparer._paddingOptionEqualityComparer._equalsWith(first.groupPadding, second.groupPadding);
		}
		public LegendsEqualityComparer()
		{
		}
		public static readonly LegendsEqualityComparer _legendsOptionEqualityComparer = new LegendsEqualityComparer();
	}
}
