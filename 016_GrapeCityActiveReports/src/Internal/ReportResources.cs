/*
 * Declares an internal subclass of Resources with only an empty public constructor.
 */
using System.Resources;
namespace GrapeCity.ActiveReports.Internal
{
	internal class ReportResources : Resources
	{
		
		public ReportResources()
		{
		}
	}
}
