using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// This is a api used to describe the definition about the cartesian layout.
	/// </summary>
	internal interface ICartesianPlotDefinition : IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost
	{
		/// <summary>
		/// Returns the encoding definition source.
		/// </summary>
		IEncodingsDefinitionSource _encodingsDefinition { get; }

		/// <summary>
		/// Comparer for ordering visual views; it returns a double.
		/// </summary>
		IOrderComparer<IView> _visualViewOrderComparer { get; }

		/// <summary>
		/// Returns the axis mode.
		/// </summary>
		AxisMode _getAxisMode();

		/// <summary>
		/// True when the plot is stacked.
		/// </summary>
		bool _isStack();

		/// <summary>
		/// Returns the detail encoding definitions.
		/// </summary>
		System.Collections.Generic.List<ISingleFieldDetailEncoding> _detailDefinitions();

		/// <summary>
		/// Returns the value encoding definitions.
		/// </summary>
		IValueEncoding[] _valueDefinitions();
	}
}
