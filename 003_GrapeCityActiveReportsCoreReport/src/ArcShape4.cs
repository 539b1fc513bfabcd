using GrapeCity.DataVisualization.Chart.Utils;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represents an arc based on the <see cref="StrokedShape" /> class.
	/// </summary>
	internal class ArcShape4 : StrokedShape
	{
		/// <summary>
		/// Specifies the horizontal center of the arc.
		/// </summary>
		private readonly double _centerX;

		/// <summary>
		/// Specifies the vertical center of the arc.
		/// </summary>
		private readonly double _centerY;

		/// <summary>
		/// Specifies the radius of the arc.
		/// </summary>
		private readonly double _radius;

		/// <summary>
		/// Specifies the start angle of the arc.
		/// </summary>
		private readonly double _startAngle;

		/// <summary>
		/// Specifies the sweep angle of the arc.
		/// </summary>
		private readonly double _sweepAngle;

		/// <summary>
		/// Specifies the shape.
		/// </summary>
		private readonly ShapeBase _shape;

		/// <summary>
		/// Initializes a new instance of the <see cref="ArcShape4" /> class.
		/// </summary>
		/// <param name="option">Specifies the style options.</param>
		/// <param name="centerX">Specifies the horizontal center of the arc.</param>
		/// <param name="centerY">Specifies the vertical center of the arc.</param>
		/// <param name="radius">Specifies the radius of the arc.</param>
		/// <param name="startAngle">Specifies the start angle of the arc.</param>
		/// <param name="sweepAngle">Specifies the sweep angle of the arc.</param>
		/// <param name="shape">Specifies the shape.</param>
		public ArcShape4(ITracker option, double centerX, double centerY, double radius, double startAngle, double sweepAngle, ShapeBase shape) : base(option)
		{
			this._centerX = centerX;
			this._centerY = centerY;
			this._radius = radius;
			this._startAngle = startAngle;
			this._sweepAngle = sweepAngle;
			this._shape = shape;
		}

		/// <summary>
		/// Draws the arc.
		/// </summary>
		/// <param name="renderer">Specifies the graphics renderer.</param>
		public override void Draw(IRenderSurface renderer)
		{
			ITracker option = this.option;
			renderer.beginTransform();
			renderer.Fill = ChartColor.None();
			StyleBuilder._applyStrokeStyle(renderer, this.GetStrokeStyle());
			ChartOptionConverter._applyLineStyleFromStyleOption(renderer, option.style);
			double radius = this._radius;
			renderer.drawDonut(this._centerX, this._centerY, radius, radius, this._startAngle, this._sweepAngle, null, null);
			renderer.restoreTransform();
		}

		/// <summary>
		/// Checks that the arc contains point.
		/// </summary>
		/// <param name="point">Specifies the test point.</param>
		/// <returns>True if arc contains point, otherwise - false.</returns>
		public override bool contains(IPoint point)
		{
			return GeometryUtils._shapeContainsPoint(this._shape, point);
		}
	}
}
