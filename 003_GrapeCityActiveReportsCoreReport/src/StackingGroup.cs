/*
 * Mutable holder for one stack. GetStackingGroups matches groups on the value encoding, detail
 * encoding and group view, and collects the stacked series in SeriesViews. The properties are
 * plain get/set with no checks, so null values are accepted.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
	internal class StackingGroup {
		private IValueEncoding valueEncoding;
		private ISingleFieldDetailEncoding detailEncoding;
		/// <summary>
		/// The list is kept by reference, so series pushed onto SeriesViews after construction, as
		/// GetStackingGroups does, are seen by every reader of the group.
		/// </summary>
		private List<ICartesianSeriesView> seriesViews;
		private ICartesianGroupView groupView;
		public StackingGroup(IValueEncoding valueEncodingValue,ISingleFieldDetailEncoding detailEncodingValue,List<ICartesianSeriesView> seriesViewsValue,ICartesianGroupView groupViewValue) {
			ValueEncoding=valueEncodingValue;
			DetailEncoding=detailEncodingValue;
			SeriesViews=seriesViewsValue;
			GroupView=groupViewValue;
		}
		public IValueEncoding ValueEncoding {
			get {
				return valueEncoding;
			}
			set {
				valueEncoding=value;
			}
		}
		public ISingleFieldDetailEncoding DetailEncoding {
			get {
				return detailEncoding;
			}
			set {
				detailEncoding=value;
			}
		}
		public List<ICartesianSeriesView> SeriesViews {
			get {
				return seriesViews;
			}
			set {
				seriesViews=value;
			}
		}
		public ICartesianGroupView GroupView {
			get {
				return groupView;
			}
			set {
				groupView=value;
			}
		}
	}
}
