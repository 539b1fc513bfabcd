/*
 * A legend symbol made of two straight lines. It keeps two polygon shapes and, when rendered,
 * draws the first two points of each one inside a transform scope after the base symbol has
 * rendered.
 */
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DualLineSymbol : SymbolBase, IXSymbol, ISymbol
	{
		private IPolygonShape firstLine;
		private IPolygonShape secondLine;
		public IPolygonShape xLine1
		{
			get
			{
				return firstLine;
			}
			private set
			{
				firstLine = value;
			}
		}
		public IPolygonShape xLine2
		{
			get
			{
				return secondLine;
			}
			private set
			{
				secondLine = value;
			}
		}
		public DualLineSymbol(IPolygonShape line1, IPolygonShape line2, IStyle2 style, IMatrix transform, IRectangle bounds) : base(style, transform, bounds)
		{
			xLine1 = line1;
			xLine2 = line2;
		}
		/// <summary>
		/// beginTransform and restoreTransform wrap the whole drawing, so the base render and both
		/// lines share one transform state and the surface is restored afterwards. Both lines are
		/// drawn with `matrix` and a null style argument.
		/// </summary>
		public override void render(IRenderSurface surface, IRenderState state)
		{
			IPoint start, end;
			surface.beginTransform();
			base.render(surface, state);
			// A shape with fewer than two points is skipped, and points after the second are
			// ignored.
			if (xLine1.points.Count >= 2)
			{
				start = xLine1.points[0];
				end = xLine1.points[1];
				surface.drawLine(start.X, start.Y, end.X, end.Y, null, matrix);
			}
			if (xLine2.points.Count >= 2)
			{
				IPoint otherStart = xLine2.points[0];
				IPoint otherEnd = xLine2.points[1];
				surface.drawLine(otherStart.X, otherStart.Y, otherEnd.X, otherEnd.Y, null, matrix);
			}
			surface.restoreTransform();
		}
	}
}
