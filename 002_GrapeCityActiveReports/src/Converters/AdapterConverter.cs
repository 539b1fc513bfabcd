using System;
using System.Globalization;
using System.Windows.Data;

namespace GrapeCity.ActiveReports.Converters
{
	/// <summary>
	/// Converts a bound value of one type into another through the function it is given; a value of another type
	/// passes unchanged.
	/// </summary>
	public abstract class AdapterConverter<TSource, TTarget> : IValueConverter
	{
		private readonly Func<TSource, TTarget> _convert;

		protected AdapterConverter(Func<TSource, TTarget> convert)
		{
			_convert = convert;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is TSource source ? _convert(source) : value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
