/*
 * Legend symbol that draws a line segment between the first two points of a polygon shape, inside
 * a begin/restore transform pair that wraps the base rendering.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DashSymbol : SymbolBase, IDashShapeDefinition, ISymbol
	{
		private IPolygonShape _dash;

		public IPolygonShape Dash
		{
			get
			{
				return _dash;
			}
			private set
			{
				_dash = value;
			}
		}

		public DashSymbol(IPolygonShape dash, IStyle2 style, IMatrix transform, IRectangle bounds)
			: base(style, transform, bounds)
		{
			Dash = dash;
		}

		public override void render(IRenderSurface surface, IRenderState state)
		{
			surface.beginTransform();
			base.render(surface, state);
			// Nothing is drawn unless the point count reaches a loaded threshold, and even then
			// only points 0 and 1 are used.
			if (Dash.points.Count >= ChartDataLoader.GetIntValue(3))
			{
				IPoint start = ArrayExtensions.Get<IPoint>(Dash.points, 0);
				IPoint end = ArrayExtensions.Get<IPoint>(Dash.points, 1);
				surface.drawLine(start.X, start.Y, end.X, end.Y, null, matrix);
			}
			surface.restoreTransform();
		}
	}
}
