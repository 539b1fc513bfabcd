/*
 * Holds, fixed at construction, one rectangle's position, size, outline and fill. The getters have
 * no setters, so changing a value means making a new instance.
 */
using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart.Core.Objects
{
	/// <summary>
	/// A filled, outlined rectangle of the layout's current plane.
	/// </summary>
	internal sealed class BackdropFill : SeriesShape
	{
		public BackdropFill(Line outline, Backdrop fill, float x, float y, float width, float height)
		{
			Outline = outline;
			Fill = fill;
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public Line Outline { get; }

		public Backdrop Fill { get; }

		public float X { get; }

		public float Y { get; }

		public float Width { get; }

		public float Height { get; }
	}
}
