using System.Collections;
using System.Drawing;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// Splits its space evenly among its visible elements, side by side or one above another.
	/// </summary>
	internal sealed class LayoutPanel
	{
		public enum Orientation
		{
			Horizontal,
			Vertical
		}

		public enum Alignment
		{
			Near,
			Far
		}

		private readonly ArrayList elements = new ArrayList();

		public LayoutPanel(Orientation orientation)
		{
			Direction = orientation;
		}

		public Orientation Direction { get; }

		public ICollection Elements => elements;

		public void Add(LayoutItem item, Alignment alignment)
		{
			elements.Add(item);
		}

		public void Arrange(RectangleF bounds)
		{
			int count = 0;
			foreach (LayoutItem item in elements)
				if (item.Visible)
					count++;
			if (count == 0)
				return;
			int n = 0;
			foreach (LayoutItem item in elements)
			{
				if (!item.Visible)
					continue;
				if (Direction == Orientation.Horizontal)
				{
					float width = bounds.Width / count;
					item.Arrange(new RectangleF(bounds.X + n * width, bounds.Y, width, bounds.Height));
				}
				else
				{
					float height = bounds.Height / count;
					item.Arrange(new RectangleF(bounds.X, bounds.Y + n * height, bounds.Width, height));
				}
				n++;
			}
		}
	}
}
