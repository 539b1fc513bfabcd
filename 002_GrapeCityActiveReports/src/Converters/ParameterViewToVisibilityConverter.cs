/*
 * Shows exactly one of four parameter editors, chosen by the view model's RepresentedWith, by
 * comparing the converter parameter with the editor name that representation maps to.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using GrapeCity.Viewer.Common.ViewModel;

namespace GrapeCity.ActiveReports.Converters
{
    public class ParameterViewToVisibilityConverter : IValueConverter
    {
        private const string SimpleEditorParam = "simpleEditor";
        private const string ComboBoxEditorParam = "comboBoxEditor";
        private const string MultiValueEditorParam = "multivalueEditor";
        private const string MultiLineEditorParam = "multilineEditor";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The comparison is ordinal and case-sensitive, so the parameter must be spelled like
            // the constants above, for example "multivalueEditor" with a lower-case v. A null
            // parameter throws here.
            string visibleFor = parameter.ToString();
            // A value that is not a ParameterViewModel makes the switch see null, which falls to
            // the default branch and yields UnsetValue.
            switch ((value as ParameterViewModel)?.RepresentedWith)
            {
                case VisualRepresentation.Simple:
                    return SimpleEditorParam == visibleFor ? Visibility.Visible : Visibility.Collapsed;

                case VisualRepresentation.ComboBox:
                    return ComboBoxEditorParam == visibleFor ? Visibility.Visible : Visibility.Collapsed;

                case VisualRepresentation.MultiValue:
                    return MultiValueEditorParam == visibleFor ? Visibility.Visible : Visibility.Collapsed;

                case VisualRepresentation.MultiLine:
                    return MultiLineEditorParam == visibleFor ? Visibility.Visible : Visibility.Collapsed;

                default:
                    return DependencyProperty.UnsetValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
