using System;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Base series point color engine.
	/// </summary>
	/// <typeparam name="PTView"> type limit </typeparam>
	internal class StyleApplier<PTView>
		: StyleApplier2<PTView>
		where PTView : IStackPointView
	{
		public StyleApplier(bool a = false, IPointColorBuilder b = null)
			: base(a, b)
		{
		}
		/// <summary>
		/// type cast
		/// </summary>
		/// <param name="a"></param>
		/// <returns></returns>
		protected override PTView CastToSeriesView(IChartPointView a)
		{
			// Any view that is not a stacked point is rejected with a typed chart error rather
			// than an invalid cast.
			if (a is IStackPointView)
			{
				return (PTView)(object)a;
			}
			// ActiveReports chart encapsulated exception
			throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(6), Array.Empty<object>());
		}
		/// <summary>
		/// color style
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		protected override void ApplyPointStyleOptions(IStyle2 a, PTView b)
		{
			// Styles are layered from general to specific: chart base, plot, series, series
			// internal, then point internal. Each later layer is applied over the earlier ones, so
			// reordering these calls changes which value wins.
			ChartOptionConverter._applyStyleOption(a, b._getPlotView()._getDefinition()._getDvConfigOption().style);

			ApplyStyleOption(a, SelectStyle(b)); // plot style
			ApplyStyleOption(a, b._getCartesianSeriesView()._getCartesianSeriesDataModel()._seriesStyle()); // series style
			ApplyStyleOption(a, b._getCartesianSeriesView()._internalStyle()); // series internal style
			ApplyStyleOption(a, b._internalStyle()); // point internal style
		}
		protected IMarkerStyle SelectStyle(PTView a)
		{
			// The alternate style is used only when it is set and the point is alternate. With no
			// alternate style, alternate points fall back to the plot style.
			return (
				a._getPlotView()._getDefinition()._plotConfigOption.altStyle != null
				&& a._isAlternate()
				? a._getPlotView()._getDefinition()._plotConfigOption.altStyle
				: a._getPlotView()._getDefinition()._plotConfigOption.style
			);
		}
	}
}
