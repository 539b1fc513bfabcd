/*
 * Holds per-segment x and y coordinate lists as two parallel outer lists and hands them back
 * unchanged. The segment count and the emptiness test are derived from those two lists.
 */
using System.Collections.Generic;
using System.Linq;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PolylineSegments : ISegmentsProvider
	{
		private List<List<double>> segmentXs;
		private List<List<double>> segmentYs;
		public PolylineSegments(List<List<double>> segmentXs, List<List<double>> segmentYs)
		{
			this.segmentXs = segmentXs;
			this.segmentYs = segmentYs;
		}
		public List<List<double>> _getSegmentXs()
		{
			return segmentXs;
		}
		public List<List<double>> _getSegmentYs()
		{
			return segmentYs;
		}
		public double _getSegmentCount()
		{
			// If the two outer lists differ in length, only the pairs present in both are counted.
			return MathHelper.smaller(segmentXs.Count, segmentYs.Count);
		}
		public bool _isEmpty()
		{
			// The result is true only when every inner list in both outer lists has no elements.
			return ArrayExtensions.every(segmentXs, items => items.Count == 0) && ArrayExtensions.every(segmentYs, items => items.Count == 0);
		}
	}
}
