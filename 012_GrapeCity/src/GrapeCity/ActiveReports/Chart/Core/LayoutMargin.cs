using System.Drawing;

namespace GrapeCity.ActiveReports.Chart.Core
{
	using Alignment = GrapeCity.ActiveReports.Chart.Core.Objects.Alignment;

	/// <summary>
	/// Places an item over its panel: at an alignment, kept the given margins from the edges.
	/// </summary>
	internal sealed class LayoutMargin
	{
		private readonly Alignment alignment;
		private readonly float marginX;
		private readonly float marginY;

		public LayoutMargin(Alignment alignment, float marginX, float marginY)
		{
			this.alignment = alignment;
			this.marginX = marginX;
			this.marginY = marginY;
		}

		/// <summary>The item's bounds; a size of 0 takes the whole width or height less the margins.</summary>
		public RectangleF Place(RectangleF bounds, float width, float height)
		{
			if (width <= 0f)
				width = bounds.Width - 2 * marginX;
			if (height <= 0f)
				height = bounds.Height - 2 * marginY;
			float x = bounds.X + (bounds.Width - width) / 2;
			float y = bounds.Y + (bounds.Height - height) / 2;
			if (alignment == Alignment.Left || alignment == Alignment.TopLeft || alignment == Alignment.BottomLeft)
				x = bounds.X + marginX;
			else if (alignment == Alignment.Right || alignment == Alignment.TopRight || alignment == Alignment.BottomRight)
				x = bounds.Right - marginX - width;
			if (alignment == Alignment.Top || alignment == Alignment.TopLeft || alignment == Alignment.TopRight)
				y = bounds.Y + marginY;
			else if (alignment == Alignment.Bottom || alignment == Alignment.BottomLeft || alignment == Alignment.BottomRight)
				y = bounds.Bottom - marginY - height;
			return new RectangleF(x, y, width, height);
		}
	}
}
