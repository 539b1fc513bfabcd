/*
 * Resolves tokens and identifiers for chart legend text. A formatter chosen at construction is
 * applied to either the stored target string or the aggregate product, and identifiers starting
 * with "this" are read from the data binder. The constructor fills in an empty string and a
 * default formatter, and every later call relies on both.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartTextResolver : ISeriesElement, ITokenValueResolver, IInterfaceQuery, IIdentifierResolver, IDefaultFormatProvider
    {
        private readonly ITrendlineOverlay _dataBinder;
        private readonly AggregateValue _product;
        private readonly string _stringTarget;
        private readonly IFormatter _targetStringFormatting;
        public ChartTextResolver(ITrendlineOverlay dataBinder, AggregateValue product, string stringTarget, IFormatter targetStringFormatting)
        {
            _dataBinder = dataBinder;
            _product = product;
            _stringTarget = (stringTarget != null) ? stringTarget : "";
            // When no formatter is passed, the data binder must be non-null, because its
            // definition supplies the plugin collection for the default formatter builder.
            _targetStringFormatting = (targetStringFormatting != null) ? targetStringFormatting : StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, _dataBinder._getDefinition()._pluginCollection);
        }
        public string _getDefaultFormat(IExpressionSyntax tokenContext)
        {
            // The token context is ignored, so the result is always the formatter's number format
            // with the flag set to false.
            return _targetStringFormatting.defaultFormat(DataType.number, false);
        }
        public string _getDefaultFormatType()
        {
            return null;
        }
        public IFormatter _getStringFormatting()
        {
            return _targetStringFormatting;
        }
        public IStringFormatter getTokenValue(string name, string formatType, double? cultureId)
        {
            if (name != null)
            {
                if (name == "_stringTarget")
                {
                    // This check always passes because the constructor replaces a null target with
                    // an empty string.
                    if (_stringTarget != null)
                        return new FormattedValue((AggregateValue)_stringTarget, _targetStringFormatting);
                }
                else if (name == "this")
                {
                    if (_product != null)
                        return new FormattedValue(_product, _targetStringFormatting);
                }
            }
            return null;
        }
        public object getIdentifierValue(string name)
        {
            if (name == "this")
            {
                return _dataBinder;
            }
            // Longer names that begin with "this" are treated as property paths. The part after
            // the prefix length taken from ChartDataLoader is passed to PropertyAccessor and
            // evaluated against the data binder.
            if (name.Length > ChartDataLoader.GetIntValue(26) && StringExtensions.substring(name, 0, ChartDataLoader.GetDoubleValue(57)) == "this")
            {
                if (_dataBinder != null)
                {
                    var path = new PropertyAccessor(StringExtensions.substring(name, ChartDataLoader.GetDoubleValue(57)));
                    return path._getValue(_dataBinder);
                }
            }
            return null;
        }

        public IInterfaceQuery queryInterface(string name)
        {
            // Only these three names return this resolver, and any other name, including null,
            // yields null.
            if ((!(name == "_root")) && (!(name == "container")) && (!(name == "this")))
            {
                return null;
            }
            return this;
        }
    }
}
