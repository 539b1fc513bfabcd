// Stand-in: part of the plain replacement for the rendering core's Japanese era calendar engine, which the library
// does not hold (see EraConfigurationLoader).
namespace GrapeCity.ActiveReports.Core.Rendering.JpCalendar
{
	public static class JpCalendarConfigurator
	{
		/// <summary>
		/// The calendar of the eras the loader read.
		/// </summary>
		public static JapaneseCalendarEx ConfigureJpCalendar(EraConfigurationLoader loader) => new JapaneseCalendarEx();
	}
}
