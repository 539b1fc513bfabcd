// Stand-in: part of the plain replacement for the rendering core's Japanese era calendar engine, which the library
// does not hold (see EraConfigurationLoader).
using System;

namespace GrapeCity.ActiveReports.Core.Rendering.JpCalendar
{
	/// <summary>
	/// The era settings could not be read.
	/// </summary>
	public sealed class EraConfigurationException : Exception
	{
		public EraConfigurationException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
