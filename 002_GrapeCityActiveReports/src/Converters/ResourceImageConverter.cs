/*
 * Turns a bound Stream into a BitmapImage for display; a null stream yields an empty,
 * uninitialised BitmapImage.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace GrapeCity.ActiveReports.Converters
{
    public sealed class ResourceImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Stream stream = (Stream)value;

            var bitmapImage = new BitmapImage();
            if (stream != null)
            {
                bitmapImage.BeginInit();
                // OnLoad decodes the whole stream during EndInit, so the image no longer needs the
                // stream afterwards.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.StreamSource = stream;
                bitmapImage.EndInit();
            }

            return bitmapImage;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
