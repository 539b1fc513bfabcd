/*
 * A data model for one cartesian point that links it to its plot, group and series. It carries a
 * nullable value, a detail key, an x dimension value and a list of y dimension values.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represent the cartesian data point model.
	/// </summary>
	internal interface ICartesianPointDataModel : IDataPoint, IDataItemsHost, IInterfaceQuery
	{
		ICartesianPlotDataModel Plot();

		ICartesianGroupDataModel _group();

		ICartesianSeriesDataModel _getSeries();

		void _setSeries(ICartesianSeriesDataModel series);

		double? _value();

		IPointKeyProvider _detailValue();

		IDimensionValue _xValue();

		List<IDimensionValue> _yValues();
	}
}
