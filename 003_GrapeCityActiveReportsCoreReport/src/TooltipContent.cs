using GrapeCity.DataVisualization.Chart.Utils;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Toolkit;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Provides a tooltip provider in html format.
	/// </summary>
	internal class TooltipContent2 : IHtmlProvider, IInterfaceQuery
	{
		/// <summary>
		/// Specifies the chart instance.
		/// </summary>
		private readonly IChartPointView _chart;

		/// <summary>
		/// Returns the content in html string format.
		/// </summary>
		/// <returns>The content in html format.</returns>
		public string GetHtml()
		{
			return this._chart._createTooltipHtmlContent(this._chart.tooltip);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TooltipContent" /> class.
		/// </summary>
		/// <param name="chart">Specifies the chart instance.</param>
		public TooltipContent2(IChartPointView chart)
		{
			this._chart = chart;
		}

		/// <summary>
		/// Queries the interface from chart.
		/// </summary>
		/// <param name="itype">Specifies the name of the queried interface.</param>
		/// <returns>The result of the chart query.</returns>
		public IInterfaceQuery queryInterface(string itype)
		{
			return this._chart.queryInterface(itype);
		}
	}
}
