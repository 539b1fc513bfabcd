/*
 * Contract that returns a name for an integer index.
 */
using GrapeCity.ActiveReports.Chart;

namespace GrapeCity.ActiveReports.Chart
{
	public interface IChartMemberNameProvider
	{
		string GetName(int i);
	}
}
