using GrapeCity.DataVisualization.Chart.Utils;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represents a line segment based on the <see cref="StrokedShape" /> class.
	/// </summary>
	internal class SegmentShape : StrokedShape
	{
		/// <summary>
		/// Specifies the start point.
		/// </summary>
		private readonly IPoint _start;

		/// <summary>
		/// Specifies the end point.
		/// </summary>
		private readonly IPoint _end;

		/// <summary>
		/// Specifies the shape.
		/// </summary>
		private readonly ShapeBase _shape;

		/// <summary>
		/// Initializes a new instance of the <see cref="SegmentShape" /> class.
		/// </summary>
		/// <param name="option">Specifies the style options.</param>
		/// <param name="start">Specifies the start point.</param>
		/// <param name="end">Specifies the end point.</param>
		/// <param name="shape">Specifies the shape.</param>
		public SegmentShape(ITracker option, IPoint start, IPoint end, ShapeBase shape) : base(option)
		{
			this._start = start;
			this._end = end;
			this._shape = shape;
		}

		/// <summary>
		/// Draws the line.
		/// </summary>
		/// <param name="renderer">Specifies the graphics renderer.</param>
		public override void Draw(IRenderSurface renderer)
		{
			IPoint start = this._start;
			IPoint end = this._end;
			ITracker option = this.option;
			renderer.beginTransform();
			renderer.fill = ChartColor.None();
			StyleBuilder._applyStrokeStyle(renderer, this.GetStrokeStyle());
			ChartOptionConverter._applyLineStyleFromStyleOption(renderer, option.style);
			renderer.drawLine(start.X, start.Y, end.X, end.Y, null, null);
			renderer.restoreTransform();
		}

		/// <summary>
		/// Checks that the line contains point.
		/// </summary>
		/// <param name="point">Specifies the test point.</param>
		/// <returns>True if line contains point, otherwise - false.</returns>
		public override bool contains(IPoint point)
		{
			return GeometryUtils._shapeContainsPoint(this._shape, point);
		}
	}
}
