using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Toolkit;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represents base implementation of a filled <see cref="ShapeBase3" />.
	/// </summary>
	internal abstract class FilledShape : ShapeBase3
	{
		/// <summary>
		/// Backing field for <see cref="GetFillStyle" /> method.
		/// </summary>
		private IStyle2 _fillStyle;

		/// <summary>
		/// Initializes a new instance of the <see cref="FilledShape" /> class.
		/// </summary>
		/// <param name="option">Specifies the shape option.</param>
		public FilledShape(ITracker option) : base(option)
		{
		}

		/// <summary>
		/// Gets the current fill style.
		/// </summary>
		/// <returns>The current fill style.</returns>
		protected IStyle2 GetFillStyle()
		{
			if (this._fillStyle == null)
			{
				this._fillStyle = StyleBuilder._buildFillStyle(new double?(0.0), "");
			}
			return this._fillStyle;
		}
	}
}
