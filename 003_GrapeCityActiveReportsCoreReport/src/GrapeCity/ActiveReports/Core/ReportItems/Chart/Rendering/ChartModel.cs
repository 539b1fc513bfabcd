/*
 * Turns a laid-out chart into public read-only geometry. The constructor records header and footer
 * bounds and builds one PlotAreaModel per plot area. Those models build legend, plot and point
 * models through the static helpers here. GetShapeBounds reduces each layout shape to an
 * axis-aligned rectangle, and GetLegendType maps the GrapeCity.DataVisualization legend type onto
 * this library's LegendType. The whole tree is built eagerly, so it reflects the layout as it
 * stood when ChartRenderer created it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using IShape = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IShape;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Rendering
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class ChartModel
	{
		internal ChartModel(IChartLayout model, IDictionary<string, IAction> actions)
		{
			Actions = actions;

			// Header and footer are optional; when absent, their bounds stay null rather than
			// becoming an empty rectangle.
			if (model.header != null)
				HeaderBounds = GetShapeBounds(((TextLabelElement2)model.header)._shape());
			if (model.footer != null)
				FooterBounds = GetShapeBounds(((ChartFooter)model.footer)._shape());

			PlotAreas = model.plotAreas.Select(p => new PlotAreaModel(p)).ToList();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public IDictionary<string, IAction> Actions { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RectangleF? HeaderBounds { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RectangleF? FooterBounds { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public IEnumerable<PlotAreaModel> PlotAreas { get; }

		internal static RectangleF GetShapeBounds(Legends.IShape shape)
		{
			try
			{
				switch (shape)
				{
					case RotatedShape rect:
						return new RectangleF((float)rect.leftTop.x, (float)rect.leftTop.y,
							(float)rect.Size.width, (float)rect.Size.height);

					case PolygonShape2 pg:
						// Takes the bounding box of all vertices, e.g. points (2,5), (8,1) and
						// (4,9) give x 2, y 1, width 6, height 8.
						var bx = (float)pg.points.Select(p => p.X).Min();
						var by = (float)pg.points.Select(p => p.Y).Min();
						var bwidth = (float)pg.points.Select(p => p.X).Max() - bx;
						var bheight = (float)pg.points.Select(p => p.Y).Max() - by;

						return new RectangleF(bx,
							by,
							bwidth,
							bheight);

					case PolylineShape pl:
						var px = (float)pl.points.Select(p => p.X).Min();
						var py = (float)pl.points.Select(p => p.Y).Min();
						var pwidth = (float)pl.points.Select(p => p.X).Max() - px;
						var pheight = (float)pl.points.Select(p => p.Y).Max() - py;

						return new RectangleF(px,
							py,
							pwidth,
							pheight);

					case SectorShape cr:
						// A sector is bounded by its full circle, so center (10,10) with radius 4
						// gives (6, 6, 8, 8).
						return new RectangleF((float)(cr.center.x - cr.radius), (float)(cr.center.y - cr.radius),
							(float)cr.radius * 2, (float)cr.radius * 2);
				}
			}
			catch (NullReferenceException)
			{
				// not all charts have all values, do not break whole chart rending
			}

			// Reached for a null shape, for shape kinds not matched above and after a caught
			// NullReferenceException; the result is an empty rectangle at the origin.
			return default;
		}

		internal static LegendType GetLegendType(GrapeCity.DataVisualization.Options.LegendType? title)
		{
			// Any other value, including null, falls back to Color.
			switch (title)
			{
				case GrapeCity.DataVisualization.Options.LegendType.Color:
					return LegendType.Color;

				case GrapeCity.DataVisualization.Options.LegendType.Shape:
					return LegendType.Shape;

				case GrapeCity.DataVisualization.Options.LegendType.Size:
					return LegendType.Size;

				default:
					return LegendType.Color;
			}
		}
	}
}
