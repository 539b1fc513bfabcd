namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class HierarchicalPointModelConverter
	{
		public static ISunburstNode _toHierarchicalPointModel(IElementView model)
		{
			return model.queryInterface(ISunburstNode.QUERY_INTERFACE_TOKEN) == null ? null : model as ISunburstNode;
		}
	}
}
