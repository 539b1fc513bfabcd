namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class LegendItemKey
	{
		/// <summary>
		/// A legend item for the points of a series value (<paramref name="valuesName"/>) and, when given,
		/// one value of its category (<paramref name="key"/>), shown under <paramref name="name"/>.
		/// </summary>
		public LegendItemKey(ILegend legend, string valuesName, string key, string name, IFormatter formatter)
			: base(legend, name, formatter)
		{
			this.valuesName = valuesName;
			_key = key;
		}
	}
}
