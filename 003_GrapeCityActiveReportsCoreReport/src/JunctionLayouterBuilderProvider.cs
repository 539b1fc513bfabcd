/*
 * Returns a new JunctionLayouterBuilder on each call; no builder is cached or shared.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class JunctionLayouterBuilderProvider
	{
		public static IJunctionLayouterBuilder _getBuilder(IChartPointView _point, IPieDataLabel _annotation)
		{
			return new JunctionLayouterBuilder(_point, _annotation);
		}
	}
}
