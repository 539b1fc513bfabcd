using System.Drawing;

namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// Blends StartColor into EndColor along the line from StartPoint to EndPoint, both given
	/// relative to the filled bounds (0..1); by default left to right.
	/// </summary>
	public class LinearGradientBrush : Brush
	{
		public LinearGradientBrush(Color startColor, Color endColor)
		{
			StartColor = startColor;
			EndColor = endColor;
		}

		public Color StartColor { get; set; }

		public Color EndColor { get; set; }

		public PointF StartPoint { get; set; } = new PointF(0f, 0f);

		public PointF EndPoint { get; set; } = new PointF(1f, 0f);
	}
}
