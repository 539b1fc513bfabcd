namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// An empty flexible item; its weight sets its share of the free space.
	/// </summary>
	internal sealed class LayoutSpacer : LayoutItem
	{
		private readonly float weight;

		public LayoutSpacer()
			: this(100)
		{
		}

		public LayoutSpacer(int weight)
		{
			this.weight = weight;
		}

		public override float Weight
		{
			get { return weight; }
		}
	}
}
