using System.Drawing;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart.Core.Objects
{
	/// <summary>
	/// A marker: a shape of a size at a point of the layout's current plane.
	/// </summary>
	internal sealed class SeriesMarker : SeriesShape
	{
		public SeriesMarker(MarkerStyles.MarkerType type, PointF point, float size)
		{
			fnk = type;
			fni = point;
			fnj = size;
		}

		/// <summary>The shape.</summary>
		public MarkerStyles.MarkerType fnk;

		/// <summary>The center.</summary>
		public PointF fni;

		/// <summary>The size in pixels.</summary>
		public float fnj;

		/// <summary>The fill, or null.</summary>
		public Backdrop fnl;

		/// <summary>The outline, or null.</summary>
		public Line fnm;
	}
}
