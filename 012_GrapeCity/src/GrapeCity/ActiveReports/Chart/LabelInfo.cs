using System;
using System.Globalization;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// A text shown for points, built from a format string with the point's values.
	/// </summary>
	public sealed class LabelInfo : Item
	{
		private string format = "{0}";

		public string Format
		{
			get { return format; }
			set { format = value; Changed(); }
		}

		/// <summary>Throws ArgumentException when the format cannot format a value.</summary>
		internal void CheckPropertiesValidity()
		{
			try
			{
				string.Format(CultureInfo.InvariantCulture, format ?? string.Empty, 0.0);
			}
			catch (FormatException e)
			{
				throw new ArgumentException(e.Message, "Format", e);
			}
		}
	}
}
