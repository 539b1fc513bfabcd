namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The marker drawn at each point of a series, with its label.
	/// </summary>
	public sealed class Marker : Item
	{
		private LabelInfo label;
		private int size = 8;

		public int Size
		{
			get { return size; }
			set { size = value; Changed(); }
		}

		public LabelInfo Label
		{
			get { return label; }
			set { label = value; Changed(); }
		}
	}
}
