namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The marker drawn at each point of a series, with its label.
	/// </summary>
	public sealed class Marker : Item
	{
		private LabelInfo label;

		public LabelInfo Label
		{
			get { return label; }
			set { label = value; Changed(); }
		}
	}
}
