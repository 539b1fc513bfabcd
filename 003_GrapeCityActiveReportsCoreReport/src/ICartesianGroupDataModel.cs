using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represent the cartesian group model.
	/// </summary>
	internal interface ICartesianGroupDataModel : IDataItemsHost, IInterfaceQuery
	{
		/// <summary>
		/// Pick horizontal axis dimension.
		/// </summary>
		IDimension _x();
		/// <summary>
		/// Pick vertical axis dimension.
		/// </summary>
		IDimension _y();
		/// <summary>
		/// _seriesList returns all series, while _filteredSeriesList returns only those that remain
		/// after filtering.
		/// </summary>
		List<ICartesianSeriesDataModel> _seriesList();
		List<ICartesianSeriesDataModel> _filteredSeriesList();
		/// <summary>
		/// Get all points in this cartesian group..
		/// </summary>
		List<ICartesianPointDataModel> _points();
		/// <summary>
		/// Get definition about x axis encoding.
		/// </summary>
		EncodingDefinition _xEncodingDefinition();
		/// <summary>
		/// Get definition about y axis encoding.
		/// </summary>
		IValueEncoding _yValueDefinition();
	}
	/// <summary>
	/// Cartesian group paired with a mirror group.
	/// </summary>
	internal interface IMirrorGroupDataModel : ICartesianGroupDataModel, IDataItemsHost, IInterfaceQuery
	{
		/// <summary>
		/// The mirror group of this group.
		/// </summary>
		IMirrorGroupDataModel _mirrorGroup { get; set; }

		/// <summary>
		/// Returns the dimension that is mirrored.
		/// </summary>
		IPointKeyProvider _mirrorDimension();

		/// <summary>
		/// True when the group runs in the forward direction.
		/// </summary>
		bool _isForwardDirection();
	}
}
