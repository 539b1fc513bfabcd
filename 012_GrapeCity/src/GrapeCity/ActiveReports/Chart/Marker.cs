namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The marker drawn at each point of a series, with its label.
	/// </summary>
	public sealed class Marker : Item
	{
		private LabelInfo label;
		private int size = 8;
		private MarkerStyle style = MarkerStyle.Circle;
		private float labelDistanceFactor = 1f;

		public MarkerStyle Style
		{
			get { return style; }
			set { style = value; Changed(); }
		}

		/// <summary>How far the label stands from the marker, in marker sizes.</summary>
		public float LabelDistanceFactor
		{
			get { return labelDistanceFactor; }
			set { labelDistanceFactor = value; Changed(); }
		}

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
