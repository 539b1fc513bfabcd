/*
 * Builds and refreshes the error bar views for one chart series and reports the value range they
 * cover. `_createOrUpdateItems` takes trendline data from the series slice and has the overlay's
 * calculator produce error values. It matches those values to point views, sets each join value,
 * and reuses or creates one item view per point, flagging views that fail the detail-key or field
 * check. `_range` then scans the unfiltered, attached views to find the min and max including the
 * plus and minus extents. For percentage Y plots, value-based error amounts are scaled by the
 * stack total the nested collector gathers across all series.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class ErrorBarSeries
	{
		private readonly SeriesSlice slice = default;
		private readonly List<IErrorBarPointView> itemViews = default;
		private readonly IErrorBarOverlay overlay = default;
		private readonly GroupView groupView = default;
		private List<IErrorBarValue> errorValues = default;

		public ErrorBarSeries(SeriesSlice slice, IErrorBarOverlay overlay, GroupView groupView)
		{
			this.slice = slice;
			this.itemViews = new List<IErrorBarPointView>();
			this.overlay = overlay;
			this.groupView = groupView;
		}

		/// <summary>
		/// Returns [min, max] over join values widened by the plus and/or minus amounts that the
		/// direction allows, or null when no view has a join value and is also unfiltered and
		/// attached. Example: join 10, plus 2, minus 3 gives [7, 12] with both directions, and [10,
		/// 12] when the direction is Plus.
		/// </summary>
		public List<double?> _range(List<IErrorBarPointView> views)
		{
			IErrorBarValue value = default;
			double? join = default, min = default, max = default;
			List<IErrorBarValue> values = new List<IErrorBarValue>();
			ErrorBarDirection direction;
			foreach (var view in views)
			{
				value = view._varibility();
				join = value.JoinValue;
				if (join.HasValue && !view._filtered && view._attached())
				{
					ArrayExtensions.Push(values, new IErrorBarValue[] { value });
				}
			}
			if (values.Count > 0)
			{
				direction = overlay._erroBarDefinition()._getErrorBarOption().direction;
				// Seeding with the first join value keeps the join inside the range even when
				// every plus and minus is NaN.
				min = ArrayExtensions.Get(values, 0).JoinValue;
				max = ArrayExtensions.Get(values, 0).JoinValue;
				foreach (IErrorBarValue item in values)
				{
					if (direction != ErrorBarDirection.Minus && !DoubleHelper.isNaN(item.Plus))
					{
						join = item.JoinValue;
						if (join.HasValue)
						{
							min = MathHelper.min(new double?[] { item.JoinValue + item.Plus, item.JoinValue, min });
							max = MathHelper.max(new double?[] { item.JoinValue + item.Plus, item.JoinValue, max });
						}
					}
					if (direction != ErrorBarDirection.Plus && !DoubleHelper.isNaN(item.minus))
					{
						join = item.JoinValue;
						if (join.HasValue)
						{
							min = MathHelper.min(new double?[] { item.JoinValue - item.minus, item.JoinValue, min });
							max = MathHelper.max(new double?[] { item.JoinValue - item.minus, item.JoinValue, max });
						}
					}
				}
				return new List<double?> { min, max };
			}
			return null;
		}

		private ITrendlineData GetTrendlineData(bool isPercent)
		{
			return TrendlineDataExtractor.extract(slice, isPercent, false);
		}

		private bool IsPercentCalculator(IErrorBarCalculator calculator)
		{
			return calculator is PercentCalculator;
		}

		private bool IsValueBasedCalculator(IErrorBarCalculator calculator)
		{
			return calculator is ErrorValueCalculator || calculator is ErrorOffsetCalculator;
		}

		public List<IErrorBarPointView> _itemViews()
		{
			return itemViews;
		}

		/// <summary>
		/// A null field list accepts every point; otherwise the series' value definition must
		/// appear in the list, and a series without one is rejected.
		/// </summary>
		private bool MatchesField(ICartesianPointView pointView)
		{
			IErrorBarConfig option = overlay._erroBarDefinition()._getErrorBarOption();
			if (option.field == null)
			{
				return true;
			}
			string valueDefinition = pointView._getCartesianSeriesView().valueDefinition;
			if (valueDefinition != null)
			{
				return ArrayExtensions.indexOf(option.field, valueDefinition) >= 0;
			}
			return false;
		}

		/// <summary>
		/// Builds the overlay detail-key lookup from the plot's plugins and checks the option's
		/// detail key against the series data model's detail value.
		/// </summary>
		private bool ContainsDetailKey(ICartesianPointView pointView)
		{
			IErrorBarConfig option = overlay._erroBarDefinition()._getErrorBarOption();
			IPlotDefinition2 definition = pointView._getPlotView()._getDefinition();
			return OverlayDetailKeyPlugin._buildInOverlayDetailKeys()
				._overlayDetailKey(definition._plotConfigOption.plugins, definition._pluginCollection)
				._containsDetailKey(option.detailKey, pointView._getCartesianSeriesView()._getCartesianSeriesDataModel()._detailValue());
		}

		private bool IsVisible(ICartesianPointView pointView)
		{
			return pointView != null && ContainsDetailKey(pointView) && MatchesField(pointView);
		}

		/// <summary>
		/// Returns without touching item views when no trendline data is extracted; percent
		/// calculators get data extracted in percent form.
		/// </summary>
		public void _createOrUpdateItems()
		{
			double index = default;
			int pointIndex = default;
			IErrorBarValue errorValue = default;
			IErrorBarCalculator calculator = overlay._calculator();
			ITrendlineData data = GetTrendlineData(IsPercentCalculator(calculator));
			if (data == null)
			{
				return;
			}
			// Y-related overlays feed Y values to the calculator, all others X values.
			List<double?> values = overlay._isYRelated() ? data.YValues : data.XValues;
			if (calculator is ErrorValueCalculator)
			{
				// The value calculator also needs the data points and the plot view, unlike the
				// generic `_calculate` path.
				errorValues = (calculator as ErrorValueCalculator)._calculateBy(values, data.points, overlay._getCartesianPlotView());
			}
			else
			{
				errorValues = calculator._calculate(values);
			}
			if (errorValues != null)
			{
				List<ICartesianPointView> pointViews = slice._pointViews();
				// `index` walks `data.index` and `errorValues` in step, so only points whose
				// position equals the next `data.index` entry get a computed value; the rest get
				// `SeriesPoint._illegal()`. Example: `data.index` [0, 2] over three points gives
				// point 0 `errorValues[0]`, point 1 illegal, point 2 `errorValues[1]`.
				index = 0;
				for (pointIndex = 0; pointIndex < pointViews.Count; pointIndex++)
				{
					ICartesianPointView pointView = ArrayExtensions.Get(pointViews, pointIndex);
					errorValue = SeriesPoint._illegal();
					if (pointIndex == ArrayExtensions.Get(data.index, index))
					{
						errorValue = ArrayExtensions.Get(errorValues, index++);
						UpdateJoin(errorValue, pointView);
					}
					// An existing view at this position is updated in place; otherwise a new view
					// is appended.
					if (pointIndex < itemViews.Count && ArrayExtensions.Get(itemViews, pointIndex) != null)
					{
						ArrayExtensions.Get(itemViews, pointIndex)._updateData(errorValue);
					}
					else
					{
						ArrayExtensions.Push(itemViews, new IErrorBarPointView[] { CreateItemView(errorValue, pointView) });
					}
					// Filtering is recomputed on every refresh, so `_range` skips points hidden by
					// the detail key or field list.
					ArrayExtensions.Get(itemViews, pointIndex)._filtered = !IsVisible(pointView);
				}
			}
		}

		/// <summary>
		/// Percentage scaling runs first, for value and offset calculators only. The join is then
		/// set to the point's axis value, unless `_replaceJoin` returns true and the calculator's
		/// own join is kept.
		/// </summary>
		private void UpdateJoin(IErrorBarValue value, ICartesianPointView pointView)
		{
			IErrorBarCalculator calculator = overlay._calculator();
			if (IsValueBasedCalculator(calculator))
			{
				ApplyPercentage(value, pointView);
			}
			if (calculator._replaceJoin())
			{
				return;
			}
			if (overlay._isYRelated())
			{
				value.JoinValue = TrendlineDataExtractor.getAxisYValue(pointView, false, false, false);
				return;
			}
			value.JoinValue = TrendlineDataExtractor.getAxisXValue(pointView);
		}

		/// <summary>
		/// Scales only when the plot is a percentage plot and the overlay is Y-related. Example:
		/// plus 5 with a stack total of 50 becomes 0.1.
		/// </summary>
		private void ApplyPercentage(IErrorBarValue value, ICartesianPointView pointView)
		{
			ICartesianPlotView plotView = overlay._getCartesianPlotView();
			if (plotView._isPercentage() && overlay._isYRelated())
			{
				double total = GetStackTotal(pointView, plotView);
				value.setPlus(new double?(value.Plus / total));
				value.setMinus(new double?(value.minus / total));
			}
		}

		/// <summary>
		/// Sums the absolute values of every point sharing this point's x across all groups and
		/// series. It returns 1 when the sum is zero so the division in `ApplyPercentage` is never
		/// by zero. Example: values 20 and -30 at the same x give 50.
		/// </summary>
		private double GetStackTotal(ICartesianPointView pointView, ICartesianPlotView plotView)
		{
			ErrorBarCollector collector = new ErrorBarCollector();
			collector.owner = this;
			collector.xValue = TrendlineDataExtractor.getAxisXValue(pointView);
			ErrorBarSpacing total = new ErrorBarSpacing();
			plotView._traverseCartesianGroupView<IValueHolder>(new IViewVisitor<ICartesianGroupView, IValueHolder>(collector.TraverseSeries), total);
			if (total.Value != 0)
			{
				return total.Value;
			}
			return 1;
		}

		private List<ICartesianPointView> GetPointViews(ICartesianSeriesView seriesView)
		{
			return seriesView._getCartesianPointViews();
		}

		/// <summary>
		/// Polygonal and radial axis modes get arc-shaped views; every other mode gets bar views.
		/// </summary>
		private IErrorBarPointView CreateItemView(IErrorBarValue value, ICartesianPointView pointView)
		{
			AxisMode mode = overlay._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
			if (mode == AxisMode.Polygonal || mode == AxisMode.Radial)
			{
				return new ArcErrorBarOverlay(overlay, groupView, value, pointView);
			}
			return new BarErrorBarOverlay(overlay, groupView, value, pointView);
		}

		/// <summary>
		/// Binds each item view to its point view.
		/// </summary>
		public void _bindPointView()
		{
			foreach (IErrorBarPointView view in itemViews)
			{
				view._bindPointView();
			}
		}

		/// <summary>
		/// Carries the owning series and the target x into the visitor callbacks; the series
		/// callback is created on the first group and reused for later ones.
		/// </summary>
		private sealed class ErrorBarCollector
		{
			public ErrorBarSeries owner;
			public double? xValue;
			public IViewVisitor<ICartesianSeriesView, IValueHolder> callback;

			internal void TraverseSeries(ICartesianGroupView groupView, IValueHolder total)
			{
				if (callback == null)
				{
					callback = new IViewVisitor<ICartesianSeriesView, IValueHolder>(AccumulateSeriesErrors);
				}
				groupView._traverseCartesianSeriesView<IValueHolder>(callback, total);
			}

			internal void AccumulateSeriesErrors(ICartesianSeriesView seriesView, IValueHolder total)
			{
				foreach (ICartesianPointView pointView in owner.GetPointViews(seriesView))
				{
					double? x = TrendlineDataExtractor.getAxisXValue(pointView);
					// Nullable comparison, so a null x matches a null target as well.
					if (x == xValue)
					{
						double? value = pointView._value();
						// Null and NaN values are skipped, and absolute values let negative stack
						// members add to the total.
						if (value.HasValue && !DoubleHelper.isNaN(pointView._value()))
						{
							total.Value += MathHelper.abs(pointView._value());
						}
					}
				}
			}
		}
	}
}
