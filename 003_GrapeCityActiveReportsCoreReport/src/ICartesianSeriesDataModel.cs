using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represent the cartesian data series model.
	/// </summary>
	internal interface ICartesianSeriesDataModel : IPointsView, IDataItemsHost, IInterfaceQuery
	{
		/// <summary>
		/// Returns the value encoding of the series.
		/// </summary>
		IValueEncoding _valueDefinition();

		/// <summary>
		/// Returns the detail value of the series.
		/// </summary>
		IPointKeyProvider _detailValue();

		/// <summary>
		/// _getGradientColorScale and _setGradientColorScale read and replace the gradient color
		/// scale.
		/// </summary>
		IColorScale _getGradientColorScale();

		void _setGradientColorScale(IColorScale value);

		/// <summary>
		/// Returns the series style.
		/// </summary>
		SeriesStyle _seriesStyle();

		/// <summary>
		/// Returns the detail aggregate value.
		/// </summary>
		AggregateValue _detail();
		/// <summary>
		/// Get all points in this cartesian series.
		/// </summary>
		List<ICartesianPointDataModel> points();
		/// <summary>
		/// Gets the associated cartesian group model.
		/// </summary>
		ICartesianGroupDataModel _group();
		/// <summary>
		/// Get the series index for the same role encoding.
		/// eg Value1, Value2, we get value 0, 1 respectively.
		/// </summary>
		int _index();

		/// <summary>
		/// True when the series holds null values.
		/// </summary>
		bool _isNulls();

		/// <summary>
		/// Returns the owning plot model.
		/// </summary>
		ICartesianPlotDataModel Plot();

		/// <summary>
		/// Returns whether symbols are shown, or null when not set.
		/// </summary>
		bool? _symbols();
	}
	/// <summary>
	/// Represent the cartesian data point model with lower and upper values.
	/// </summary>
	/// <see cref="ICartesianSeriesDataModel"/>
	internal interface IRangeDataPointModel : ICartesianPointDataModel, IDataPoint, IDataItemsHost, IInterfaceQuery
	{
		/// <summary>
		/// Lower and upper aggregate values.
		/// </summary>
		AggregateValue lower { get; }
		AggregateValue upper { get; }
		/// <summary>
		/// The lower and upper values can be null.
		/// </summary>
		double? _getLower();
		double? _getUpper();
		/// <summary>
		/// Updates the upper dimension value; null is accepted.
		/// </summary>
		void _updateUpperDimensionValue(double? value);
		/// <summary>
		/// Updates the lower dimension value; null is accepted.
		/// </summary>
		void _updateLowerDimensionValue(double? value);
	}
	/// <summary>
	/// Represent the cartesian data point model with a single value.
	/// </summary>
	/// <see cref="ICartesianSeriesDataModel"/>
	/// <see cref="IRangeDataPointModel"/>
	internal interface IValueDataPointModel : ICartesianPointDataModel, IDataPoint, IDataItemsHost, IInterfaceQuery
	{
		/// <summary>
		/// The single aggregate value.
		/// </summary>
		AggregateValue value { get; }
		/// <summary>
		/// Returns the value, or null when it has none.
		/// </summary>
		double? _getValue();
		/// <summary>
		/// Updates the dimension value; null is accepted.
		/// </summary>
		void _updateDimensionValue(double? value);
	}
}
