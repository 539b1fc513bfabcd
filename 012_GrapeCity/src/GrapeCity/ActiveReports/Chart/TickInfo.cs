namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The tick marks of an axis: shown or not, their step in axis values (0 lets the chart choose)
	/// and their length in pixels.
	/// </summary>
	public sealed class TickInfo : Item
	{
		private bool visible = true;
		private double step;
		private int length = 4;

		public bool Visible
		{
			get { return visible; }
			set { visible = value; Changed(); }
		}

		public double Step
		{
			get { return step; }
			set { step = value; Changed(); }
		}

		public int Length
		{
			get { return length; }
			set { length = value; Changed(); }
		}
	}
}
