using System.Drawing;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart.Core.Objects
{
	/// <summary>
	/// A polyline.
	/// </summary>
	internal sealed class LineShape : SeriesShape
	{
		public LineShape()
		{
		}

		public LineShape(Line line, PointF[] points)
		{
			Line = line;
			Points = points;
		}

		/// <summary>The line drawn with.</summary>
		public Line Line;

		/// <summary>The points.</summary>
		public PointF[] Points;

		/// <summary>How the segments meet.</summary>
		public LineJoin LineJoin = LineJoin.Round;
	}
}
