using System.Drawing;

namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// A line style of the chart engine: color and weight in pixels; weight 0 draws nothing.
	/// </summary>
	public class Line
	{
		public Line()
			: this(Color.Black, 1)
		{
		}

		public Line(Color color, int weight)
		{
			Color = color;
			Weight = weight;
		}

		public Color Color { get; set; }

		public int Weight { get; set; }
	}
}
