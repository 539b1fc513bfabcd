using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// A band of an area's wall along one axis, shown on the walls of the adjacent axes.
	/// </summary>
	public sealed class WallRange : Item
	{
		private bool visible = true;
		private double startValue;
		private double endValue;
		private bool drawOnTopOfGridLines;
		private BackdropItem backdrop = new BackdropItem();
		private Border border = new Border();

		public string Name { get; set; }

		public bool Visible
		{
			get { return visible; }
			set { visible = value; Changed(); }
		}

		/// <summary>Where the band starts on the primary axis.</summary>
		public double StartValue
		{
			get { return startValue; }
			set { startValue = value; Changed(); }
		}

		public double EndValue
		{
			get { return endValue; }
			set { endValue = value; Changed(); }
		}

		public bool DrawOnTopOfGridLines
		{
			get { return drawOnTopOfGridLines; }
			set { drawOnTopOfGridLines = value; Changed(); }
		}

		public BackdropItem Backdrop
		{
			get { return backdrop; }
			set { backdrop = value; Changed(); }
		}

		public Border Border
		{
			get { return border; }
			set { border = value; Changed(); }
		}

		public AxisBase PrimaryAxis { get; set; }

		public List<AxisBase> AdjacentAxes { get; } = new List<AxisBase>();
	}
}
