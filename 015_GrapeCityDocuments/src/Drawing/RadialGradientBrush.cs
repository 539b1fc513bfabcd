using System.Drawing;

namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// Blends StartColor at the start circle's centre into EndColor at the end circle, an
	/// ellipse inscribed in the filled bounds around CenterOfEndCircle. Centres are relative to
	/// the bounds (0..1).
	/// </summary>
	public class RadialGradientBrush : Brush
	{
		public RadialGradientBrush(Color startColor, Color endColor)
		{
			StartColor = startColor;
			EndColor = endColor;
		}

		public Color StartColor { get; set; }

		public Color EndColor { get; set; }

		public PointF CenterOfStartCircle { get; set; } = new PointF(0.5f, 0.5f);

		public PointF CenterOfEndCircle { get; set; } = new PointF(0.5f, 0.5f);

		/// <summary>
		/// True when the two centres differ, so that the gradient needs the two-circle filler.
		/// </summary>
		internal bool dw_ => CenterOfStartCircle != CenterOfEndCircle;
	}
}
