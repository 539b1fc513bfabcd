using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represents a line based on the <see cref="StrokedShape" /> class.
	/// </summary>
	internal class LineShape2 : StrokedShape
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
		/// Specifies the shape bounds.
		/// </summary>
		private readonly IRectangle _bounds;

		/// <summary>
		/// Initializes a new instance of the <see cref="LineShape2" /> class.
		/// </summary>
		/// <param name="option">Specifies the style options.</param>
		/// <param name="start">Specifies the start point.</param>
		/// <param name="end">Specifies the end point.</param>
		/// <param name="bounds">Specifies the shape bounds.</param>
		public LineShape2(ITracker option, IPoint start, IPoint end, IRectangle bounds) : base(option)
		{
			this._start = start;
			this._end = end;
			this._bounds = bounds;
		}

		/// <summary>
		/// Draws the line.
		/// </summary>
		/// <param name="renderer">Specifies the graphics renderer.</param>
		public override void Draw(IRenderSurface renderer)
		{
			ITracker option = this.option;
			renderer.beginTransform();
			StyleBuilder._applyStrokeStyle(renderer, this.GetStrokeStyle());
			ChartOptionConverter._applyLineStyleFromStyleOption(renderer, option.style);
			renderer.drawLine(this._start.X, this._start.Y, this._end.X, this._end.Y, null, null);
			renderer.restoreTransform();
		}

		/// <summary>
		/// Checks that the line contains point.
		/// </summary>
		/// <param name="point">Specifies the test point.</param>
		/// <returns>True if line contains point, otherwise - false.</returns>
		public override bool contains(IPoint point)
		{
			return this._bounds.contains(point);
		}
	}
}
