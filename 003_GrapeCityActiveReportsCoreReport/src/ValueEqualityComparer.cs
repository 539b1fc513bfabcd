/*
 * Compares two Dimension values by type and then by number, with the number going through
 * NullableNumberEqualityComparer. PaddingEqualityComparer relies on it for every side.
 */
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Interactivity;
using GrapeCity.DataVisualization;
using GrapeCity.ActiveReports.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ValueEqualityComparer : IValueEquality<Dimension>
	{
		public bool _equalsWith(Dimension first, Dimension second)
		{

			if (first == second)
			{
				return  true;
			}
			if (first == null || second == null)
			{
				return  false;
			}
			// A type mismatch returns false before the numbers are looked at.
			if (first.type != second.type)
			{
				return  false;
			}
			if ( !NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(first.value, second.value))
			{
				return  false;
			}
			return  true;
		}
		public ValueEqualityComparer()
		{
		}
		/// <summary>
		/// One shared instance serves every caller, since the class holds no fields.
		/// </summary>
		public static readonly ValueEqualityComparer _defaultEqualityComparer = new ValueEqualityComparer();
	}
}
