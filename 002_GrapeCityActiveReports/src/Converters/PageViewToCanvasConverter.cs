/*
 * Builds the visual for a rendered page in a multi-binding. values[0] must be an image page view
 * and values[1] its render context, and an optional values[2] view model receives rendering errors
 * through the callback passed to CreateImage. Wrong value types or any exception yield an empty
 * Canvas instead.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GrapeCity.ActiveReports.Viewer.Wpf;
using GrapeCity.ActiveReports.Viewer.Wpf.Internal;
using GrapeCity.Viewer.Common.ViewModel;

namespace GrapeCity.ActiveReports.Converters
{
    public class PageViewToCanvasConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (values[0] is RasteredDocumentRenderer.IImagePageView visual && values[1] is PageViewerRenderContext context)
                {
                    var viewModel = values.Length > 2 ? values[2] as ViewTypeViewModel : null;
                    return visual.CreateImage(context, ex => viewModel?.HandleError(ex));
                }
            }
            catch (Exception)
            {
                // ignore
            }

            return new Canvas();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
