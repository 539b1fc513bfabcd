/*
 * Turns an AggregateValue into display text. When a formatter is supplied, it does the work and
 * fills in a default format chosen by the value's type. Without one, the value's own toString is
 * used. _convertValueInfo does the same job for string-formatter values, which format themselves.
 */
using System;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TextInfoConverter : IDataValueConverter
	{
		private static TextInfoConverter instance;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static TextInfoConverter _buildInTextInfoConverter()
		{
			if (instance == null)
			{
				instance = (new TextInfoConverter());
			}
			return instance;
		}
		/// <summary>
		/// Without a formatter, the format and format type are ignored, and a null value gives "".
		/// </summary>
		public string _convertDataValue(AggregateValue value, string format, string formatType, IFormatter formatter)
		{
			if (formatter != null)
			{
				// An explicit format always wins. Only a missing format is filled in: numbers get
				// the Decimal default and date-times get the DateTime default. Any other value
				// type keeps a null format.
				if (format == null)
				{
					if (DataValueConverter.IsNumberValue(value))
					{
						format = formatter.defaultFormat(DataType.Decimal, false);
					}
					else if (DataValueConverter.IsDateTimeValue(value))
					{
						format = formatter.defaultFormat(DataType.DateTime, false);
					}
				}
				return formatter.format(format, value, formatType);
			}
			if (value == null)
			{
				return "";
			}
			return value.toString();
		}
		/// <summary>
		/// A non-null value formats itself. Otherwise the formatter is called with a null value,
		/// and with no formatter the result is "".
		/// </summary>
		public string _convertValueInfo(IStringFormatter value, string format, string formatType, IFormatter formatter)
		{
			if (value != null)
			{
				return value._toString(format, formatType);
			}
			if (formatter != null)
			{
				return formatter.format(format, null, formatType);
			}
			return "";
		}
	}
}
