using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represent the cartesian plot model.
	/// </summary>
	/// <see cref="ICartesianPlotDefinition"/>
	internal interface ICartesianPlotDataModel : IPlotData, IDataItemsHost, IInterfaceQuery
	{
		/// <summary>
		/// Get all series defines in this cartesian group model.
		/// </summary>
		List<ICartesianSeriesDataModel> _seriesList();

		/// <summary>
		/// Returns the cartesian plot definition.
		/// </summary>
		ICartesianPlotDefinition _cartesianPlotDefinition();

		/// <summary>
		/// Returns the cartesian group models.
		/// </summary>
		List<ICartesianGroupDataModel> _groups();
		/// <summary>
		/// Get the total value of category value belongs to the same group of the specified point.
		/// </summary>
		double _totalValueByCategoryValue(ICartesianPointDataModel point);
		/// <summary>
		/// Get the total value of details value belongs to the same group of the specified point.
		/// </summary>
		double _totalValueByDetailsValue(ICartesianPointDataModel point);
		/// <summary>
		/// Get the total value belongs to the same group of the specified point.
		/// </summary>
		double _totalValue(ICartesianPointDataModel point);
	}
}
