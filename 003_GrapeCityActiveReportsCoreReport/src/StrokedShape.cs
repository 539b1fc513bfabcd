using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Toolkit;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represents base implementation of a stroked <see cref="ShapeBase3" />.
	/// </summary>
	internal abstract class StrokedShape : ShapeBase3
	{
		/// <summary>
		/// Backing field for <see cref="GetStrokeStyle" /> method.
		/// </summary>
		private IStyle2 _strokeStyle;

		/// <summary>
		/// Initializes a new instance of the <see cref="StrokedShape" /> class.
		/// </summary>
		/// <param name="option">Specifies the style options.</param>
		public StrokedShape(ITracker option) : base(option)
		{
		}

		/// <summary>
		/// Gets the current stroke style.
		/// </summary>
		/// <returns>The current stroke style.</returns>
		protected IStyle2 GetStrokeStyle()
		{
			if (this._strokeStyle == null)
			{
				this._strokeStyle = StyleBuilder._buildStrokeStyle(new double?(1.0), "", new double?(1.0), null, null);
			}
			return this._strokeStyle;
		}
	}
}
