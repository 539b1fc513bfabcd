using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class AreaShapeBase<TSeriesArea, TPoint>
	{
		/// <summary>
		/// A piece of an area between its upper and lower points; the segment builder draws each
		/// line from the start border point to the end border point.
		/// </summary>
		public AreaShapeBase(TSeriesArea seriesArea, List<TPoint> upperPoints, List<TPoint> lowerPoints, IAreaShapeLineBuilder segmentBuilder, IPoint upperStartBorder, IPoint lowerEndBorder)
		{
			this.seriesArea = seriesArea;
			this.upperPoints = upperPoints;
			this.lowerPoints = lowerPoints;
			this.segmentBuilder = segmentBuilder;
			this.upperStartBorder = upperStartBorder;
			this.lowerEndBorder = lowerEndBorder;
		}
	}
}
