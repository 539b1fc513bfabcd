/*
 * Fallback parser that hands the text and format straight to ValueFormatter._parseDate.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DefaultDateParser : IDateParser
	{
		public ScriptDate parse( string text, string format )
		{
			return ValueFormatter._parseDate( text, format );
		}
	}
}
