using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represents the arguments that carry a rectangle.
	/// </summary>
	internal class RectangleArgs : CancelableIndexArgs, IRectangleState, IEventState
	{
		/// <summary>
		/// Field for <see cref="_rectangle" /> property.
		/// </summary>
		private IRectangle _rectangleValue;

		/// <summary>
		/// Initializes a new instance of the <see cref="RectangleArgs" /> class.
		/// </summary>
		/// <param name="rectangle">Specifies the rectangle.</param>
		public RectangleArgs(IRectangle rectangle)
		{
			this._rectangle = rectangle;
		}

		/// <summary>
		/// Specifies the rectangle.
		/// </summary>
		public IRectangle _rectangle
		{
			get
			{
				return this._rectangleValue;
			}
			set
			{
				this._rectangleValue = value;
			}
		}
	}
}
