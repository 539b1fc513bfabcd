/*
 * Legend symbol that draws one rectangle described by a rotated-rect shape, inside a begin/restore
 * transform pair that wraps the base rendering.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class BoxSymbol : SymbolBase, IBoxShapeDefinition, ISymbol
	{
		private IRotatedRectShape _box;

		public IRotatedRectShape Box
		{
			get
			{
				return _box;
			}
			private set
			{
				_box = value;
			}
		}

		public BoxSymbol(IRotatedRectShape box, IStyle2 style, IMatrix transform, IRectangle bounds)
			: base(style, transform, bounds)
		{
			Box = box;
		}

		public override void render(IRenderSurface surface, IRenderState state)
		{
			surface.beginTransform();
			base.render(surface, state);
			// Left and top are the shape's center minus its width and height divided by a loaded
			// divisor, while the full size and the matrix member pass through unchanged.
			surface.drawRect(Box.center.X - Box.Size.width / ChartDataLoader.GetDoubleValue(16), Box.center.Y - Box.Size.height / ChartDataLoader.GetDoubleValue(16), Box.Size.width, Box.Size.height, null, matrix);
			surface.restoreTransform();
		}
	}
}
