namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Token names of a sankey node label that read the weight of one of the node's links by index.
	/// </summary>
	internal static class EnumNodeLabelValueKind
	{
		public const string LinkWeight = "linkWeight";
		public const string LinkWeight2 = "linkWeight2";
	}
}
