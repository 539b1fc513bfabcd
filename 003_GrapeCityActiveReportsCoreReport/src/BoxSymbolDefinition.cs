/*
 * Builds BoxSymbol instances for legends: the box covers the given bounds, a new style is overlaid
 * with the caller's style, and an optional rotation becomes a transform about the bounds center.
 */
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class BoxSymbolDefinition : ISymbolDefinition
	{
		private string _symbolType;

		public string SymbolType
		{
			get
			{
				return _symbolType;
			}
			private set
			{
				_symbolType = value;
			}
		}

		public BoxSymbolDefinition()
		{
			SymbolType = "Box";
		}

		public ISymbol createSymbol(IRectangle bounds, IStyle2 style, double? rotation = null, SymbolLayout? layout = null)
		{
			RotatedShape shape = new RotatedShape(bounds.center.X, bounds.center.Y, bounds.width, bounds.height, ChartDataLoader.GetDoubleValue(0));
			IStyle2 symbolStyle = StyleBuilder._buildStyle(null, null, null, null, 1, null, null);
			StyleBuilder._applyAllStyle(symbolStyle, style);
			IMatrix transform = null;
			if (rotation.HasValue)
			{
				transform = new Matrix(null);
				// The angle is multiplied by PI and divided by a loaded divisor; when no rotation
				// is given the transform stays null.
				transform.rotate(rotation.Value * MathHelper.PI / ChartDataLoader.GetDoubleValue(20), bounds.center);
			}
			return new BoxSymbol(shape, symbolStyle, transform, bounds);
		}
	}
}
