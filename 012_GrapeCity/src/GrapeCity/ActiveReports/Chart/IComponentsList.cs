/*
 * Internal contract for a list of components that can be cleared.
 */
using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart
{
	internal interface IComponentsList
	{
		void Clear();
	}
}
