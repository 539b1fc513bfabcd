/*
 * Lays out a group of area series on a cartesian plot. Before the base class lays out the series,
 * LayoutSeriesViews works out a baseline value from the y-axis scale and the x-axis origin option
 * and wraps it in a BaseLinePointBuilder. _getBaseLine then exposes it. Because the builder is
 * only created during layout, _getBaseLine returns null until a layout has run.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class AreaSeriesView<TPlotView> : CartesianGroupView2<TPlotView, IAreaSeriesView>, ICartesianBaseLineOwner, ICartesianGroupView, IView, IInterfaceQuery
		where TPlotView : ICartesianPlotView
	{

		private IBaseLineSource baseLine;

		public AreaSeriesView(TPlotView plotView, ICartesianGroupDataModel model) : base(plotView, model)
		{
			this.baseLine = null;
		}

		public IBaseLineSource _getBaseLine()
		{
			return this.baseLine;
		}

		protected override IAreaSeriesView CreateSeriesView(ICartesianSeriesDataModel model, int index)
		{
			return new AreaSeries(this, model);
		}

		/// <summary>
		/// Uses the x-axis origin option when it lies between the y-axis scale minimum and maximum.
		/// If there is no origin, minimum and maximum stay null, both later checks are skipped and
		/// the initial result is returned. If the origin is outside the scale, a maximum or minimum
		/// that fails its comparison with the loaded constant is returned instead.
		/// </summary>
		public double _yOrigin()
		{
			IAxisView xAxis = this._xAxisView();
			IAxisView yAxis = this._yAxisView();
			double? origin = xAxis._getDefinition()._option.origin;
			double result = 0;
			double? minimum = null;
			double? maximum = null;
			if (origin.HasValue)
			{
				maximum = yAxis._scaleModel._maximum;
				result = ChartDataLoader.GetDoubleValue(0);
				minimum = yAxis._scaleModel._minimum;
				double lower = minimum.HasValue ? minimum.Value : ChartDataLoader.GetDoubleValue(0);
				if (origin >= lower)
				{
					double upper = maximum.HasValue ? maximum.Value : ChartDataLoader.GetDoubleValue(0);
					if (origin <= upper)
					{
						return origin.Value;
					}

				}

			}

			if (maximum.HasValue && maximum < ChartDataLoader.GetDoubleValue(0))
			{
				return maximum.Value;
			}

			if (minimum.HasValue && minimum > ChartDataLoader.GetDoubleValue(0))
			{
				return minimum.Value;
			}

			return result;
		}

		protected override void LayoutSeriesViews(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
			IScaleRange range = this._yAxisView()._scaleModel._scale._valueRange();
			double?[] values = new double?[ChartDataLoader.GetIntValue(3)];
			values[ChartDataLoader.GetIntValue(0)] = range.MinValue;
			values[ChartDataLoader.GetIntValue(1)] = new double?(this._yOrigin());
			// The base value is the larger of the range minimum and _yOrigin, as computed by
			// MathHelper.max over the array. Any non-default axis mode replaces it with the range
			// minimum.
			double baseValue = MathHelper.max(values);
			if (this.GetAxisMode() != default)
			{
				baseValue = range.MinValue.Value;
			}

			// Assigned before base.LayoutSeriesViews so the baseline is in place when the
			// AreaSeries views created in CreateSeriesView are laid out.
			this.baseLine = new BaseLinePointBuilder(this, baseValue);
			base.LayoutSeriesViews(surface, bounds, state);
		}

	}

}
