/*
 * Builds the "xCrossHair" legend symbol: two diagonal lines across the given bounds, drawn as a
 * DualLineSymbol. The line style comes from StyleBuilder and the caller's style is applied on top
 * of it. When an angle is given, the whole symbol is rotated about the centre of the bounds.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ShapeSymbolDefinition : ISymbolDefinition
	{
		private string symbolType;
		public string SymbolType
		{
			get
			{
				return symbolType;
			}
			private set
			{
				symbolType = value;
			}
		}
		public ShapeSymbolDefinition()
		{
			SymbolType = "xCrossHair";
		}
		/// <summary>
		/// The layout parameter is not read.
		/// </summary>
		public ISymbol createSymbol(IRectangle bounds, IStyle2 style, double? angle = null, SymbolLayout? layout = null)
		{
			IStyle2 lineStyle = null;
			List<IPoint> firstPoints = null;
			PolylineShape firstLine = null;
			List<IPoint> secondPoints = null;
			PolylineShape secondLine = null;
			double? unsetValue = null;
			IMatrix transform;
			double? firstValue;
			firstValue = unsetValue;
			unsetValue = null;
			// The base style is built with 2 as the only non-null argument. _applyAllStyle then
			// applies the caller's style onto it, and the stroke width of both lines is taken from
			// this merged style.
			lineStyle = StyleBuilder._buildStyle(firstValue, null, unsetValue, null, 2, null, null);
			StyleBuilder._applyAllStyle(lineStyle, style);
			firstPoints = new List<IPoint>();
			// The first line runs from corner (cx - w/2, cy - h/2) to (cx + w/2, cy + h/2). For
			// centre (10,10), width 4 and height 2, that gives (8,9) to (12,11).
			firstPoints.Add(new Point2D(bounds.center.X - bounds.width * 0.5, bounds.center.Y - bounds.height * 0.5));
			firstPoints.Add(new Point2D(bounds.center.X + bounds.width * 0.5, bounds.center.Y + bounds.height * 0.5));
			firstLine = new PolylineShape(firstPoints, lineStyle.strokeWidth);
			secondPoints = new List<IPoint>();
			// The second line joins the other two corners. With the same bounds it runs from
			// (12,9) to (8,11), so the two lines cross at the centre.
			secondPoints.Add(new Point2D(bounds.center.X + bounds.width * 0.5, bounds.center.Y - bounds.height * 0.5));
			secondPoints.Add(new Point2D(bounds.center.X - bounds.width * 0.5, bounds.center.Y + bounds.height * 0.5));
			secondLine = new PolylineShape(secondPoints, lineStyle.strokeWidth);
			if (angle.HasValue)
			{
				transform = (new Matrix(null));
				// The angle is in degrees and is converted to radians for rotate; for example, 90
				// becomes PI/2. With no angle the transform stays null.
				transform.rotate(angle.Value * MathHelper.PI / 180.0, bounds.center);
			}
			else
			{
				transform = null;
			}
			return (new DualLineSymbol(firstLine, secondLine, lineStyle, transform, bounds));
		}
	}
}
