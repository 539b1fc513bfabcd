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
			eor = line;
			eoq = points;
		}

		/// <summary>The line drawn with.</summary>
		public Line eor;

		/// <summary>The points.</summary>
		public PointF[] eoq;

		/// <summary>How the segments meet.</summary>
		public LineJoin eos = LineJoin.Round;
	}
}
