using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represents base implementation of a shape.
	/// </summary>
	internal abstract class ShapeBase3 : IHitTracker
	{
		/// <summary>
		/// Backing field for <see cref="option" /> property.
		/// </summary>
		private ITracker _option;

		/// <summary>
		/// Gets the shape style options.
		/// </summary>
		public ITracker option
		{
			get
			{
				return this._option;
			}
			private set
			{
				this._option = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ShapeBase3" /> class.
		/// </summary>
		/// <param name="option">Specifies the style options.</param>
		public ShapeBase3(ITracker option)
		{
			this.option = option;
		}

		/// <summary>
		/// Draws the shape.
		/// </summary>
		/// <param name="renderer">Specifies the graphics renderer.</param>
		public virtual void Draw(IRenderSurface renderer)
		{
		}

		/// <summary>
		/// Checks that the shape contains point.
		/// </summary>
		/// <param name="point">Specifies the test point.</param>
		/// <returns>True if shape contains point, otherwise - false.</returns>
		public virtual bool contains(IPoint point)
		{
			return false;
		}
	}
}
