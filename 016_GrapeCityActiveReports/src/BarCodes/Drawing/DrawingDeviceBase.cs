using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GrapeCity.ActiveReports.BarCodes.Drawing
{
	/// <summary>
	/// The turning of a drawing device: a barcode is drawn upright in a frame of the bounds' size (width and height
	/// swapped for the vertical directions) placed at the bounds' corner, and its shapes are turned counterclockwise by
	/// the angle of the direction about the frame's centre onto the bounds, as its text is (TextAngle).
	/// </summary>
	public abstract class DrawingDeviceBase : IDisposable
	{
		protected DrawingDeviceBase(Direction direction, RectangleF bounds)
		{
			Angle = 90f * (int)direction;
			var vertical = direction == Direction.TopToBottom || direction == Direction.BottomToTop;
			var frame = new SizeF(vertical ? bounds.Height : bounds.Width, vertical ? bounds.Width : bounds.Height);
			Transform = new Matrix();
			Transform.Translate(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
			Transform.Rotate(-Angle);
			Transform.Translate(-bounds.X - frame.Width / 2, -bounds.Y - frame.Height / 2);
		}

		/// <summary>The counterclockwise angle in degrees.</summary>
		public float Angle { get; }

		/// <summary>Turns points of the upright frame onto the page.</summary>
		public Matrix Transform { get; }

		/// <summary>The rectangle of the upright frame as it stands on the page.</summary>
		protected RectangleF RotateRectangle(RectangleF rectangle)
		{
			if (Transform.IsIdentity)
				return rectangle;
			var corners = new[] { rectangle.Location, new PointF(rectangle.Right, rectangle.Bottom) };
			Transform.TransformPoints(corners);
			return RectangleF.FromLTRB(Math.Min(corners[0].X, corners[1].X), Math.Min(corners[0].Y, corners[1].Y),
				Math.Max(corners[0].X, corners[1].X), Math.Max(corners[0].Y, corners[1].Y));
		}

		public virtual void Dispose()
		{
			Transform.Dispose();
		}
	}
}
