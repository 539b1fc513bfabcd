// Stand-in for the rendering core's Japanese era calendar engine, which the library does not hold: instead of
// reading era settings of its own, it takes the eras that the runtime's Japanese calendar knows.
using System;
using System.Globalization;

namespace GrapeCity.ActiveReports.Core.Rendering.JpCalendar
{
	/// <summary>
	/// Reads the Japanese era settings.
	/// </summary>
	public sealed class EraConfigurationLoader
	{
		/// <summary>The eras read, newest first; empty before a read or after a failed one.</summary>
		public int[] Eras { get; private set; } = new int[0];

		public bool IsValid => Eras.Length > 0;

		/// <summary>
		/// Reads the eras common to every culture; false, with the error, when they can't be read.
		/// </summary>
		public bool TryReadingCommonEraSettings(out EraConfigurationException error)
		{
			error = null;
			try
			{
				Eras = new JapaneseCalendar().Eras;
				return true;
			}
			catch (Exception e)
			{
				error = new EraConfigurationException(e.Message, e);
				return false;
			}
		}
	}
}
