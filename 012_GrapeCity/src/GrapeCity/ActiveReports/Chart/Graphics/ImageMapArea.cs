using System.Drawing;

namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// Where one point of a series was drawn.
	/// </summary>
	public sealed class ImageMapArea
	{
		public ImageMapArea(RectangleF bounds, string seriesName, int pointIndex)
		{
			Bounds = bounds;
			SeriesName = seriesName;
			PointIndex = pointIndex;
		}

		public RectangleF Bounds { get; }

		public string SeriesName { get; }

		public int PointIndex { get; }
	}
}
