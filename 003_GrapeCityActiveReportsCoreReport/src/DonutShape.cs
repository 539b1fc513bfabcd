using GrapeCity.DataVisualization.Chart.Utils;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represents a donut sector based on the <see cref="FilledShape" /> class.
	/// </summary>
	internal class DonutShape : FilledShape
	{
		/// <summary>
		/// Specifies the shape used for hit testing.
		/// </summary>
		private readonly SectorShape _hitTestShape;

		/// <summary>
		/// Specifies the shape to draw.
		/// </summary>
		private readonly SectorShape _shape;

		/// <summary>
		/// Initializes a new instance of the <see cref="DonutShape" /> class.
		/// </summary>
		/// <param name="option">Specifies the style options.</param>
		/// <param name="shape">Specifies the shape to draw.</param>
		/// <param name="contained">Specifies the shape used for hit testing.</param>
		public DonutShape(ITracker option, SectorShape shape, SectorShape contained) : base(option)
		{
			this._hitTestShape = contained;
			this._shape = shape;
		}

		/// <summary>
		/// Draws the shape.
		/// </summary>
		/// <param name="renderer">Specifies the graphics renderer.</param>
		public override void Draw(IRenderSurface renderer)
		{
			SectorShape shape = this._shape;
			ITracker option = this.option;
			renderer.beginTransform();
			StyleBuilder._applyFillStyle(renderer, this.GetFillStyle());
			ChartOptionConverter._applyFillStyleFromStyleOption(renderer, option.style);
			renderer.drawDonut(shape.center.X, shape.center.Y, shape.radius, shape.innerRadius, shape.startAngle, shape.sweepAngle, null, null);
			renderer.restoreTransform();
		}

		/// <summary>
		/// Checks that the shape contains point.
		/// </summary>
		/// <param name="point">Specifies the test point.</param>
		/// <returns>True if shape contains point, otherwise - false.</returns>
		public override bool contains(IPoint point)
		{
			return GeometryUtils._shapeContainsPoint(this._hitTestShape, point);
		}
	}
}
