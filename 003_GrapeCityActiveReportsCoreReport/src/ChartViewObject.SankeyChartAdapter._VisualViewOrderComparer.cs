/*
 * Orders Sankey views and supplies small value helpers for flows. CompositeViewOrderComparer2
 * chains the hover policy's comparer, when present, ahead of a SelectionIndexComparer, and the
 * first nonzero result decides. SelectionIndexComparer ranks selected views after unselected ones,
 * then nodes after flows, then by index. LinkEndpoints holds a flow's source and target and prints
 * them joined by a separator, and FiniteNumberValidator2 reports NaN input and turns negatives
 * positive.
 */
using GrapeCity.DataVisualization.Chart;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CompositeViewOrderComparer2 : IOrderComparer<IView>
	{
		// ---------------------------------------- State

		private readonly List<IOrderComparer<IView>> _visualViewOrderComparatorList;

		// ---------------------------------------- Public

		public CompositeViewOrderComparer2(ISankeyPlotDataModel adapter)
		{
			_visualViewOrderComparatorList = new List<IOrderComparer<IView>>();

			// Added first so the hover ordering takes precedence over selection and index.
			var hoverBehaviorVisualViewOrderComparator = adapter._hoverBehaviorPolicy._visualViewOrderComparer;
			if (hoverBehaviorVisualViewOrderComparator != null) {
				_visualViewOrderComparatorList.Push(hoverBehaviorVisualViewOrderComparator);
			}

			_visualViewOrderComparatorList.Push(new SelectionIndexComparer());
		}

		// ---------------------------------------- Comparator<VisualView>

		public double _compare(IView a, IView b)
		{
			// A zero from one comparer passes the decision to the next; if all return zero, the
			// views count as equal.
			foreach (var comparator in _visualViewOrderComparatorList) {
				var result = comparator._compare(a, b);
				if (result != 0) {
					return result;
				}
			}
			return 0;
		}
	}

	internal class SelectionIndexComparer : IOrderComparer<IView>
	{
		// ---------------------------------------- Comparator<VisualView>

		public double _compare(IView a, IView b)
		{
			int result = 0;

			result = this._compareSelection(a, b);
			if (result != 0) {
				return result;
			}

			result = this._compareIndex(a, b);
			return result;
		}

		/// <summary>
		/// Both or neither selected gives 0; only a selected gives 1; only b selected gives -1.
		/// </summary>
		private int _compareSelection(IView a, IView b)
		{
			if (_isSelected(a)) {
				return _isSelected(b) ? 0 : 1;
			}
			if (!_isSelected(b)) {
				return 0;
			}
			return -1;
		}

		private int _compareIndex(IView a, IView b)
		{
			// Two nodes compare by index difference, e.g. indices 5 and 2 give 3.
			if (a is ISankeyNodeView && b is ISankeyNodeView) {
				return ((ISankeyNodeView) a)._getIndex() - ((ISankeyNodeView) b)._getIndex();
			}
			// Flows compare by index only when both views are also IChartPointView.
			if (a is IChartPointView && a is ISankeyFlowView && b is IChartPointView && b is ISankeyFlowView) {
				return ((ISankeyFlowView) a)._getIndex() - ((ISankeyFlowView) b)._getIndex();
			}
			// For any other pairing, a node ranks after the other view and everything else gives
			// -1.
			if (a is ISankeyNodeView) {
				return 1;
			}
			return -1;
		}

		private bool _isSelected(IView a)
		{
			// Views that are not ISelectable count as unselected.
			if (!(a is ISelectable)) {
				return false;
			}
			return ((ISelectable) a)._isSelected();
		}
	}

	// ----------------------------------------

	internal class LinkEndpoints : ValueBase, ISankeyLinkModel, IStringFormatter, IInterfaceQuery
	{
		private readonly AggregateValue _source;
		private readonly AggregateValue _target;
		private readonly IFormatter _formatter;

		/// <summary>
		/// The copy has no formatter, so its _toString takes the plain text branch.
		/// </summary>
		public ISankeyLinkModel value {
			get {
				return new LinkEndpoints(_source, _target, null);
			}
		}
		public AggregateValue source {
			get {
				return _source;
			}
		}
		public AggregateValue target {
			get {
				return _target;
			}
		}

		public LinkEndpoints(AggregateValue source, AggregateValue target, IFormatter formatter)
		{
			_source = source;
			_target = target;
			_formatter = formatter;
		}

		/// <summary>
		/// With no format given, one is picked from the source's type (number or date) and then
		/// applied to both the source and the target.
		/// </summary>
		public override string _toString(string format = null, string culture = null)
		{
			if (_formatter != null) {
				if (format == null) {
					if (DataValueConverter.IsNumberValue(_source)) {
						format = _formatter.defaultFormat((GrapeCity.DataVisualization.Options.DataType) ChartDataLoader.GetIntValue(14), false);
					} else if (DataValueConverter.IsDateTimeValue(_source)) {
						format = _formatter.defaultFormat((GrapeCity.DataVisualization.Options.DataType) ChartDataLoader.GetIntValue(27), false);
					}
				}
				return string.Concat(_formatter.format(format, _source, culture), TextResources.DecodeText("", 58230), _formatter.format(format, _target, culture));
			}
			// Without a formatter, a null endpoint prints as empty text around the separator.
			return "" + (_source != null ? _source.toString() : "") + TextResources.DecodeText("", 58230) + (_target != null ? _target.toString() : "");
		}
	}

	internal class FiniteNumberValidator2 : ValidatorBase<double>
	{
		// ---------------------------------------- Public
		public FiniteNumberValidator2(bool isPercentage) : base(isPercentage)
		{
		}

		public override double validate(double value, string name, object source)
		{
			// A NaN is reported with the value attached and then replaced by a loader-supplied
			// default.
			if (DoubleHelper.isNaN(value)) {
				this.ReportErrors(value, name, source, (ErrorCode) ChartDataLoader.GetIntValue(20), new object[] { value });
				return ChartDataLoader.GetDoubleValue(37);
			}

			// Negatives flip sign, e.g. -3 becomes 3.
			if (value < 0) {
				value = MathHelper.abs(value);
			}
			return value;
		}
	}
}
