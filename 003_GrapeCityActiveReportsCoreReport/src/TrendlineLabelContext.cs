/*
 * Serves as the evaluation context when a trendline label template is expanded. It gives the
 * template engine a formatter, the formatted series value for its one known token, and the overlay
 * view or one of its properties for an identifier. It also answers interface queries with itself.
 * The formatter is fixed at construction and shared by every lookup.
 */
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TrendlineLabelContext : ISeriesElement, ITokenValueResolver, IInterfaceQuery, IIdentifierResolver, IDefaultFormatProvider
    {
        private readonly TrendlineOverlayView2 overlayView;
        private readonly string valueField;
        private readonly IFormatter formatter;
        public TrendlineLabelContext(TrendlineOverlayView2 view, string field, IFormatter stringFormatter)
        {
            overlayView = view;
            // A null field is stored as an empty string, so later token lookups never see null.
            valueField = field == null ? "" : field;
            // When no formatter is supplied, a default one is built from the plugin collection of
            // the view's definition; only in that case is the view read here.
            formatter = stringFormatter != null ? stringFormatter : StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, overlayView._getDefinition()._pluginCollection);
        }

        public string _getDefaultFormat(IExpressionSyntax syntax)
        {
            // The syntax argument is ignored; the default format depends only on a data type and a
            // flag taken from the loaded constants.
            return formatter.defaultFormat((DataType)ChartDataLoader.GetIntValue(3), ChartDataLoader.GetIntValue(0) != 0);
        }

        public string _getDefaultFormatType()
        {
            return null;
        }

        public IFormatter _getStringFormatting()
        {
            return formatter;
        }

        public IStringFormatter getTokenValue(string token, string format, double? value)
        {
            if (token == null)
            {
                return null;
            }

            // Only this token yields a value: the series value field is converted to an aggregate
            // value and paired with the context's formatter. Any other token resolves to null.
            if (token == TextResources.DecodeText("", 63370))
            {
                if (valueField != null)
                {
                    return new FormattedValue((AggregateValue)valueField, formatter);
                }
            }

            return null;
        }

        public object getIdentifierValue(string identifier)
        {
            if (identifier == TextResources.DecodeText("", 61703))
            {
                return overlayView;
            }

            // For a long enough identifier, the slice between two loaded positions is compared
            // with a marker string. On a match, the text after the second position is read as a
            // property path on the overlay view through PropertyAccessor.
            if (identifier.Length > ChartDataLoader.GetIntValue(26))
            {
                if (StringExtensions.substring(identifier, ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(57)) == TextResources.DecodeText("", 63486))
                {
                    if (overlayView != null)
                    {
                        PropertyAccessor accessor = new PropertyAccessor(StringExtensions.substring(identifier, ChartDataLoader.GetDoubleValue(57)));
                        return accessor._getValue(overlayView);
                    }
                }
            }

            return null;
        }

        public IInterfaceQuery queryInterface(string name)
        {
            // Three interface names are answered with this object and any other with null.
            if (name == TextResources.DecodeText("", 60289) || name == TextResources.DecodeText("", 58198) || name == TextResources.DecodeText("", 60152))
            {
                return this;
            }

            return null;
        }
    }
}
