using System.Drawing;
using GrapeCity.ActiveReports.Chart.Core;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// A border around the chart: its color and width in pixels; a width of 0 draws none.
	/// </summary>
	public sealed class Border : Item
	{
		private Color color = Color.Black;
		private int width;

		public Color Color
		{
			get { return color; }
			set { color = value; Changed(); }
		}

		public int Width
		{
			get { return width; }
			set { width = value; Changed(); }
		}

		internal BorderBox GetBorderBox(int seqNum)
		{
			return new BorderBox(color, width);
		}
	}
}
