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
			MarkerType = type;
			Center = point;
			Size = size;
		}

		/// <summary>The shape.</summary>
		public MarkerStyles.MarkerType MarkerType;

		/// <summary>The center.</summary>
		public PointF Center;

		/// <summary>The size in pixels.</summary>
		public float Size;

		/// <summary>The fill, or null.</summary>
		public Backdrop Fill;

		/// <summary>The outline, or null.</summary>
		public Line Outline;
	}
}
