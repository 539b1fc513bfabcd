/*
 * Groups the plot's unfiltered Cartesian series into stacks and computes stacked and
 * percent-stacked display values for their points. GetStackingGroups walks every group view and
 * its series, and puts series that share the same value encoding, detail encoding and group view
 * into one StackingGroup. _layout resets each point's layout. It then accumulates running totals
 * per x-value index for groups whose detail encoding is a DetailDefinition, and hands the other
 * groups to the AccumulateDisplayValues hook. _percentagewise rescales display values that were
 * already set, so it depends on an earlier pass such as _layout.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
	internal class ChartPlotBase2 : IPlotLayout, IInterfaceQuery, IPlotLayoutBuilder {
		private List<StackingGroup> GetStackingGroups(ICartesianPlotView plotView) {
			var groups = new List<StackingGroup>();
			plotView._traverseCartesianGroupView<IEventState>((ICartesianGroupView groupView, IEventState state) => {
				groupView._traverseCartesianSeriesView<IEventState>((ICartesianSeriesView seriesView, IEventState seriesState) => {
					if(!seriesView._isFiltered()) {
						IValueEncoding valueEncoding = seriesView._getCartesianSeriesDataModel()._valueDefinition();
						ISingleFieldDetailEncoding detailEncoding = seriesView._getCartesianSeriesDataModel()._detailValue()?._definition();
						// Matching compares the encodings and the group view by reference, so
						// series stack together only when they share the same definition objects
						// within one group view; series whose detail encoding is null match each
						// other.
						List<StackingGroup> matches = ArrayExtensions.filter(groups, i => i.ValueEncoding == valueEncoding && i.DetailEncoding == detailEncoding && i.GroupView == groupView);
						StackingGroup group;
						// The first series with a new key creates the group, so groups appear in
						// traversal order.
						if(matches.Count == 0) {
							var seriesViews = new List<ICartesianSeriesView>();
							group = new StackingGroup(valueEncoding, detailEncoding, seriesViews, groupView);
							ArrayExtensions.Push(groups, new StackingGroup[] { group });
						} else {
							group = ArrayExtensions.Get(matches, 0);
						}
						// Series are appended in traversal order, and that order sets their
						// stacking order in the accumulation methods.
						ArrayExtensions.Push(group.SeriesViews, new ICartesianSeriesView[] { seriesView });
					}
				}, null);
			}, null);
			return groups;
		}
		public virtual void _layout(ICartesianPlotView plotView) {
			foreach(StackingGroup group in GetStackingGroups(plotView)) {
				foreach(ICartesianSeriesView seriesView in group.SeriesViews) {
					foreach(ICartesianPointView pointView in seriesView._getCartesianPointViews()) {
						pointView._resetLayout();
					}
				}
				// The `is` test is false when the detail encoding is null, so such groups go to
				// AccumulateDisplayValues.
				if(group.DetailEncoding is DetailDefinition) {
					AccumulateSeriesValues(group.SeriesViews, "Microsoft.ReportingServices.Diagnostics.Utilities.InvalidOLAPSeriesGroupBoundaryValue", "CategoryGroup");
					continue;
				}
				AccumulateDisplayValues(group.SeriesViews, "Microsoft.ReportingServices.Diagnostics.Utilities.PointInvalidOLAPMemberSpecification", "SeriesGroup");
			}
		}
		protected virtual void AccumulateDisplayValues(List<ICartesianSeriesView> seriesViews, string categoryName, string groupName) {
		}
		protected virtual void AccumulateSeriesValues(List<ICartesianSeriesView> seriesViews, string categoryName, string groupName) {
			// Holds the running stack top for each x-value index, shared across all series in the
			// group.
			var totals = new IValueStore<double?, double?>();
			foreach(ICartesianSeriesView seriesView in seriesViews) {
				foreach(ICartesianPointView pointView in seriesView._filterPointViews()) {
					double? index = pointView._getXValueIndex();
					double? previous = totals._get(index);
					double? value = pointView._value();
					// A missing value counts as zero, so the point sits at the current stack top
					// without raising it.
					if(value == null) {
						value = 0;
					}
					// For non-range points the first segment at an index starts at 0; range points
					// keep a null base there. Example: series A value 3 and then B value 5 at one
					// index give A a base of 0 and display 3, and B a base of 3 and display 8.
					if(!pointView._isRangePointView()) {
						if(previous == null) {
							previous = 0;
						}
					}
					// The base is stored before the total is updated, so it is the bottom of this
					// point's segment.
					pointView._setPreviousDisplayValue(previous);
					if(totals._get(index) == null) {
						totals._set(index, value);
					} else {
						totals._set(index, totals._get(index).Value + value.Value);
					}
					pointView._setDisplayValue(totals._get(index));
				}
			}
		}
		public void _percentagewise(ICartesianPlotView plotView) {
			foreach(StackingGroup group in GetStackingGroups(plotView)) {
				ComputeStackedValues(group.SeriesViews, "Microsoft.ReportingServices.Diagnostics.Utilities.InvalidOLAPSeriesGroupBoundaryValue", "CategoryGroup");
			}
		}
		protected virtual void ComputeStackedValues(List<ICartesianSeriesView> seriesViews, string categoryName, string groupName) {
			// First pass sums each point's segment height |display − previous| per index. Example:
			// A (0→3) and B (3→8) give a total of 8.
			var totals = new IValueStore<double?, double?>();
			foreach(ICartesianSeriesView seriesView in seriesViews) {
				foreach(ICartesianPointView pointView in seriesView._filterPointViews()) {
					double? index = pointView._getXValueIndex();
					double previous = 0;
					double current = 0;
					IPreviousValue displayValue = pointView._getDisplayValue();
					if(displayValue != null) {
						if(displayValue.value != null) {
							current = displayValue.value.Value;
						}
						if(displayValue.previous != null) {
							previous = displayValue.previous.Value;
						}
					}
					// Abs makes negative segments add to the total instead of cancelling positive
					// ones.
					double difference = System.Math.Abs(current - previous);
					double? total = totals._get(index);
					totals._set(index, total != null ? total.GetValueOrDefault() + difference : difference);
				}
			}
			// Second pass divides by the index total: in the example A becomes 0→0.375 and B
			// 0.375→1.
			foreach(ICartesianSeriesView seriesView in seriesViews) {
				foreach(ICartesianPointView pointView in seriesView._filterPointViews()) {
					double? index = pointView._getXValueIndex();
					double? total = totals._get(index);
					// Indices whose total is missing or zero are left unscaled, which avoids
					// dividing by zero.
					if(total != null && total.Value != 0) {
						double current = 0;
						IPreviousValue displayValue = pointView._getDisplayValue();
						if(displayValue != null) {
							if(displayValue.value != null) {
								current = displayValue.value.Value;
							}
							if(displayValue.previous != null) {
								double previous = displayValue.previous.Value;
								// The base is rescaled only when one exists; the display value is
								// still set, becoming 0 when none was stored.
								pointView._setPreviousDisplayValue(previous / total.Value);
							}
						}
						pointView._setDisplayValue(current / total.Value);
					}
				}
			}
		}
		/// <summary>
		/// Any non-null plot view gets this same instance as its layout; the plugins are not
		/// consulted.
		/// </summary>
		public virtual IPlotLayout buildPlotLayout(ICartesianPlotView plotView, List<IPluginConfig> plugins) {
			if(plotView != null) {
				return this;
			}
			return null;
		}
		public IInterfaceQuery queryInterface(string name) {
			// Returns itself only for these two names, and null for anything else.
			if(name == "goog.mi" || name == "goog.milb") {
				return this;
			}
			return null;
		}
	}
}
