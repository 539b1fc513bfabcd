using System.Drawing;
using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// An element of the layout tree: it draws itself and its border, and its Layout, when set,
	/// arranges and draws its children inside it.
	/// </summary>
	internal class LayoutItem : ElementBase
	{
		public LayoutPanel Layout { get; set; }

		public bool Visible { get; set; } = true;

		public BorderBox Border { get; set; }

		/// <summary>A custom border: its measured sides are kept free of the children, and it is drawn over the content.</summary>
		public IDrawTarget CustomBorder { get; set; }

		/// <summary>The bounds given by the last Arrange.</summary>
		public RectangleF Bounds { get; private set; }

		/// <summary>The share of free space a flexible item takes, against the others of its panel.</summary>
		public virtual float Weight
		{
			get { return 100f; }
		}

		/// <summary>The fixed size along the given direction, or 0 when the item takes what is left.</summary>
		public virtual float Measure(LayoutPanel.Orientation orientation)
		{
			return Layout != null ? Layout.Measure(orientation) : 0f;
		}

		public virtual void Arrange(RectangleF bounds)
		{
			Bounds = bounds;
			if (Layout != null)
				Layout.Arrange(ContentBounds(bounds));
		}

		/// <summary>The space inside the border.</summary>
		protected virtual RectangleF ContentBounds(RectangleF bounds)
		{
			if (Border != null && Border.Width > 0)
				bounds.Inflate(-Border.Width, -Border.Width);
			if (CustomBorder != null)
			{
				DrawCanvas sides = CustomBorder.GetCanvas();
				bounds = RectangleF.FromLTRB(bounds.Left + sides.Left, bounds.Top + sides.Top, bounds.Right - sides.Right, bounds.Bottom - sides.Bottom);
			}
			return bounds;
		}

		public void Draw(BorderInfo context)
		{
			if (!Visible)
				return;
			DrawContent(context);
			if (CustomBorder != null)
				CustomBorder.Draw(Bounds, context);
			if (Border != null)
				Border.Draw(context, Bounds);
			if (Layout != null)
				Layout.Draw(context);
		}

		protected virtual void DrawContent(BorderInfo context)
		{
		}
	}
}
