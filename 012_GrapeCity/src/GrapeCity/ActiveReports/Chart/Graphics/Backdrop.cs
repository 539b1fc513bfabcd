using System.Drawing;

namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// A fill style of the chart engine: a color, solid or as a gradient, fitted to the shape it
	/// fills.
	/// </summary>
	public class Backdrop
	{
		public Backdrop()
			: this(Color.White)
		{
		}

		public Backdrop(Color color)
		{
			eme = color;
		}

		/// <summary>The color.</summary>
		internal Color eme;

		/// <summary>Solid or gradient.</summary>
		internal BackdropStyle emc = BackdropStyle.Solid;

		/// <summary>Set when the fill is fitted to a shape rather than to its area.</summary>
		internal bool emb;

		public BackdropGradient Gradient { get; set; }

		/// <summary>The rectangle the fill was last fitted to.</summary>
		internal RectangleF Bounds { get; private set; }

		public void FitToRectangle(RectangleF rectangle)
		{
			Bounds = rectangle;
		}
	}
}
