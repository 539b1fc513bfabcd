using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represents a rectangle based on the <see cref="FilledShape" /> class.
	/// </summary>
	internal class RectangleShape : FilledShape
	{
		/// <summary>
		/// Specifies the shape origin.
		/// </summary>
		private readonly IPoint _origin;

		/// <summary>
		/// Specifies the shape size.
		/// </summary>
		private readonly ISize _size;

		/// <summary>
		/// Specifies the shape bounds.
		/// </summary>
		private readonly IRectangle _bounds;

		/// <summary>
		/// Initializes a new instance of the <see cref="RectangleShape" /> class.
		/// </summary>
		/// <param name="option">Specifies the style options.</param>
		/// <param name="origin">Specifies the shape origin.</param>
		/// <param name="size">Specifies the shape size.</param>
		/// <param name="bounds">Specifies the shape bounds.</param>
		public RectangleShape(ITracker option, IPoint origin, ISize size, IRectangle bounds) : base(option)
		{
			this._origin = origin;
			this._size = size;
			this._bounds = bounds;
		}

		/// <summary>
		/// Draws the shape.
		/// </summary>
		/// <param name="renderer">Specifies the graphics renderer.</param>
		public override void Draw(IRenderSurface renderer)
		{
			ITracker option = this.option;
			renderer.beginTransform();
			StyleBuilder._applyFillStyle(renderer, this.GetFillStyle());
			ChartOptionConverter._applyFillStyleFromStyleOption(renderer, option.style);
			renderer.drawRect(this._origin.X, this._origin.Y, this._size.width, this._size.height, null, null);
			renderer.restoreTransform();
		}

		/// <summary>
		/// Checks that the shape contains point.
		/// </summary>
		/// <param name="point">Specifies the test point.</param>
		/// <returns>True if shape contains point, otherwise - false.</returns>
		public override bool contains(IPoint point)
		{
			return this._bounds.contains(point);
		}
	}
}
