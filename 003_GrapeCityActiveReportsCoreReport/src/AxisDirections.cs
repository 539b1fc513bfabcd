namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using GrapeCity.DataVisualization.Chart;
	/// <summary>
	/// Holds the XDirections and YDirections of a Cartesian series.
	/// </summary>
	internal class AxisDirections
	{
		private Vector2D2 xDirection;
		private Vector2D2 yDirection;
		public AxisDirections(Vector2D2 xDirections, Vector2D2 yDirections)
		{
			xDir = xDirections;
			yDir = yDirections;
		}
		/// <summary>
		/// Gets or sets the XDirections of the Cartesian series.
		/// </summary>
		public Vector2D2 xDir 
		{ 
			get 
			{ 
				return xDirection; 
			} 
			set 
			{ 
				xDirection = value; 
			} 
		}
		/// <summary>
		/// Gets or sets the YDirections of the Cartesian series.
		/// </summary>
		public Vector2D2 yDir 
		{ 
			get 
			{ 
				return yDirection; 
			} 
			set 
			{ 
				yDirection = value; 
			}
		}
	}
}
