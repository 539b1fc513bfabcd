/*
 * Builds DashSymbol instances for legends: a two-point polyline through the bounds center, a base
 * style overlaid by the caller's style, and an optional rotation about the center.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DashSymbolDefinition : ISymbolDefinition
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

		public DashSymbolDefinition()
		{
			SymbolType = "Dash";
		}

		public ISymbol createSymbol(IRectangle bounds, IStyle2 style, double? rotation = null, SymbolLayout? layout = null)
		{
			// The base style is built first and the caller's style is applied onto it; the
			// polyline then takes its width from the merged strokeWidth.
			IStyle2 symbolStyle = StyleBuilder._buildStyle(null, null, null, null, ChartDataLoader.GetIntValue(3), "square", null);
			StyleBuilder._applyAllStyle(symbolStyle, style);
			List<IPoint> points = new List<IPoint>();
			// Both endpoints sit at the center's Y, offset left and right by the bounds width
			// times a loaded factor, so the dash is horizontal before any rotation.
			ArrayExtensions.Push<IPoint>(points, new IPoint[] { new Point2D(bounds.center.X - bounds.width * ChartDataLoader.GetDoubleValue(29), bounds.center.Y) });
			ArrayExtensions.Push<IPoint>(points, new IPoint[] { new Point2D(bounds.center.X + bounds.width * ChartDataLoader.GetDoubleValue(29), bounds.center.Y) });
			PolylineShape shape = new PolylineShape(points, symbolStyle.strokeWidth);
			IMatrix transform = null;
			if (rotation.HasValue)
			{
				transform = new Matrix(null);
				// Without a rotation the transform stays null.
				transform.rotate(rotation.Value * MathHelper.PI / ChartDataLoader.GetDoubleValue(20), bounds.center);
			}
			return new DashSymbol(shape, symbolStyle, transform, bounds);
		}
	}
}
