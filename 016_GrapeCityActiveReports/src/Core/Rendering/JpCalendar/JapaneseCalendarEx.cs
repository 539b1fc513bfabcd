// Stand-in: part of the plain replacement for the rendering core's Japanese era calendar engine, which the library
// does not hold (see EraConfigurationLoader).
using System.Globalization;

namespace GrapeCity.ActiveReports.Core.Rendering.JpCalendar
{
	/// <summary>
	/// The Japanese era calendar that dates are formatted with, or one that holds the error that kept the era
	/// settings from being read.
	/// </summary>
	public sealed class JapaneseCalendarEx : JapaneseCalendar
	{
		public JapaneseCalendarEx()
		{
		}

		public JapaneseCalendarEx(EraConfigurationException error)
		{
			Error = error;
		}

		public EraConfigurationException Error { get; }
	}
}
