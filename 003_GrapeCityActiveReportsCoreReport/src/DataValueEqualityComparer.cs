/*
 * Adapts DataValueConverter.AreEqual to the IValueEquality interface so that AggregateValue
 * equality can be handed to other components. _dataValueTypeArrayEqualityComparer wraps that
 * single-value comparer in a ListEqualityComparer for lists of values.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DataValueEqualityComparer: GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IValueEquality<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue>
	{
		public static readonly GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DataValueEqualityComparer _dataValueTypeEqualityComparer = new GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DataValueEqualityComparer( );
		/// <summary>
		/// Static fields initialise in textual order, so this field must stay below
		/// _dataValueTypeEqualityComparer; placed above it, it would be built with null.
		/// </summary>
		public static readonly GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ListEqualityComparer<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue> _dataValueTypeArrayEqualityComparer = new GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ListEqualityComparer<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue>( _dataValueTypeEqualityComparer );
		public bool _equalsWith(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue first, GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue second)
		{
			return GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DataValueConverter.AreEqual(first, second);
		}
	} // DataValueEqualityComparer
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
