/*
 * Turns a viewer Size into a WPF Size by scaling both sides by 96, the number of WPF
 * device-independent units per inch; for example, 8.5 by 11 becomes 816 by 1056.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GrapeCity.ActiveReports.Converters
{
    public class SizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var size = (GrapeCity.Viewer.Common.Size) value; 
            return new Size(size.Width * 96, size.Height * 96);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
