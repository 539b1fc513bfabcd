using System;
using System.Drawing;
using ActiveReports.Chart.Internal;
using GrapeCity.ActiveReports.Chart.Core;

namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// Holds the element tree a chart builds in it, lays it out in the bounds it renders to and
	/// draws it through its rendering context.
	/// </summary>
	internal sealed class ChartEngine
	{
		/// <summary>The root of the element tree.</summary>
		public RootElement GraphSemantics { get; } = new RootElement();

		/// <summary>Where the tree is rendered.</summary>
		public BorderInfo RenderingContext { get; set; }

		/// <summary>The rendering context, under the name layout-only callers use.</summary>
		public BorderInfo Border
		{
			get { return RenderingContext; }
			set { RenderingContext = value; }
		}

		/// <summary>Set when the tree was built again and not drawn since.</summary>
		public bool SceneChanged { get; set; }

		/// <summary>Lays the tree out in the bounds, drawing nothing.</summary>
		public void Render(RectangleF bounds)
		{
			GraphSemantics.Arrange(bounds);
		}

		public void RenderContent(Rectangle rectangle, DrawParts drawItems)
		{
			GraphSemantics.Arrange(rectangle);
			if ((drawItems & DrawParts.Chart) != DrawParts.None && RenderingContext.Graphics != null)
				GraphSemantics.Draw(RenderingContext);
			SceneChanged = false;
		}

		/// <summary>Draws the error's message in the rectangle.</summary>
		public void DrawException(Exception e, Rectangle rectangle)
		{
			if (RenderingContext == null || RenderingContext.Graphics == null)
				return;
			RenderingContext.Graphics.DrawString(e.Message, RenderingContext.Font, Brushes.Red, rectangle);
		}
	}
}
