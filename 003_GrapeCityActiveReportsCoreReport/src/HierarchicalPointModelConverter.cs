/*
 * Returns the element view as a sunburst node when it answers that interface query, otherwise
 * null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class HierarchicalPointModelConverter
	{
		public static ISunburstNode _toHierarchicalPointModel(IElementView model)
		{
			return model.queryInterface(InterfaceQueryTokens.ISunburstNode) == null ? null : model as ISunburstNode;
		}
	}
}
