using System.Drawing;

namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// Colour, width and dash pattern of a stroked line.
	/// </summary>
	public class Pen
	{
		public Pen(Color color, float width)
		{
			Color = color;
			Width = width;
		}

		public Color Color { get; set; }

		public float Width { get; set; }

		public DashStyle DashStyle { get; set; } = DashStyle.Solid;
	}
}
