using System.Drawing;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart.Core.Objects
{
	/// <summary>
	/// A smoothed curve through points, with an outline, a fill and a depth.
	/// </summary>
	internal sealed class CurveShape : SeriesShape
	{
		public CurveShape(Line outline, Backdrop fill, float depth, float tension, PointF[] points)
		{
			Outline = outline;
			Fill = fill;
			Depth = depth;
			Tension = tension;
			Points = points;
		}

		/// <summary>The outline, or null.</summary>
		public Line Outline;

		/// <summary>The fill, or null.</summary>
		public Backdrop Fill;

		/// <summary>The points.</summary>
		public PointF[] Points;

		public float Depth { get; }

		public float Tension { get; }
	}
}
