/*
 * Decides whether an editor in a parameter template is shown for a report parameter type. The
 * binding value is the type and the converter parameter names the editor. Bool shows the boolean
 * editor, String, Int and Float share the text editor, and DateTime uses the date editor; every
 * other editor collapses.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using GrapeCity.Viewer.Common.Model;

namespace GrapeCity.ActiveReports.Converters
{
    public class ParameterTypeToVisibilityConverter : IValueConverter
    {
        private const string BooleanEditorParam = "booleanEditor";
        private const string TextEditorParam = "textEditor";
        private const string DateEditorParam = "dateEditor";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string parameter fails this cast. A null parameter matches no editor, so every
            // known type collapses.
            string visibleFor = (string)parameter;

            // The value must be a boxed ReportParameterType, or the unboxing cast throws. Example:
            // Int with "dateEditor" gives Collapsed.
            switch ((ReportParameterType)value)
            {
                case ReportParameterType.Bool:
                    return visibleFor == BooleanEditorParam ? Visibility.Visible : Visibility.Collapsed;

                case ReportParameterType.String:
                case ReportParameterType.Int:
                case ReportParameterType.Float:
                    switch (visibleFor)
                    {
                        case TextEditorParam:
                            return Visibility.Visible;

                        default:
                            return Visibility.Collapsed;
                    }

                case ReportParameterType.DateTime:
                    switch (visibleFor)
                    {
                        case DateEditorParam:
                            return Visibility.Visible;

                        default:
                            return Visibility.Collapsed;
                    }

                default:
                    // Types without an editor return UnsetValue, so the binding falls back to its
                    // FallbackValue or the property's default.
                    return DependencyProperty.UnsetValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
