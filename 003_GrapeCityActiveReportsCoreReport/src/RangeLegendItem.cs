/*
 * Legend item for a numeric range with a start and an end bound. Its data-point key is built from
 * both bounds, which lets SortableLegendItem find the chart points of this range in the legend's
 * key map. Its title comes from a template evaluated with a RangeLegendContext.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RangeLegendItem
        : SortableLegendItem
    {
        private readonly double _start;

        private readonly double _end;

        /// <summary>
        /// Returned by FallbackSortValue when the legend sorts by something other than an
        /// aggregated data field.
        /// </summary>
        private readonly double _sortValue;

        public double start
        {
            get { return _start; }
        }

        public double end
        {
            get { return _end; }
        }

        public override AggregateValue _dataPointKey()
        {
            return _generateKey(start, end);
        }

        public RangeLegendItem(ILegend legend, string name, double rangeStart, double rangeEnd, double sortValue, IFormatter formatter)
            : base(legend, name, formatter)
        {
            _start = rangeStart;
            _end = rangeEnd;
            _sortValue = sortValue;
        }

        /// <summary>
        /// When the legend option lists ranges, the plain title is used as it is. Otherwise the
        /// template is parsed with the default syntax engine and evaluated with a context whose
        /// tokens resolve to the range bounds. A null result falls back to the plain title.
        /// </summary>
        protected override string BuildTitle(LegendItemBase legendItem)
        {
            RangeLegendItem rangeItem = legendItem as RangeLegendItem;
            LegendOption3 option = _legend._getOption();
            switch (option != null ? 0 : 1)
            {
                case 0:
                    switch (option.ranges != null ? 0 : 1)
                    {
                        case 0:
                            return _title();
                    }

                    break;
            }

            string template = _getTemplate(rangeItem);
            TemplateParser parser;
            parser = TemplateParser._defaultSyntaxEngine();
            ITemplateExpression expression = parser.parse(template);
            RangeLegendContext context = new RangeLegendContext(rangeItem, rangeItem.LegendFormat(), stringFormatting);
            List<IPluginConfig> pluginConfigs = null;
            PluginCollection plugins = legendItem._legend._getDefinition()._pluginCollection;
            string text = parser.evaluate(expression, new FormatContext(context, null, context), pluginConfigs, plugins);
            switch (text != null ? 0 : 1)
            {
                case 0:
                    return JoinParsedValues(text);
                default:
                    return _title();
            }
        }

        /// <summary>
        /// Returns the option's own template when it is set, and a built-in default text otherwise.
        /// </summary>
        protected override string _getTemplate(LegendItemBase legendItem)
        {
            LegendOption3 option = legendItem._legend._getOption();
            switch (option != null ? 0 : 1)
            {
                case 0:
                    switch (option.template != null ? 0 : 1)
                    {
                        case 0:
                            return option.template;
                    }

                    break;
            }

            return TextResources.DecodeText("", 61273);
        }

        /// <summary>
        /// The key is prefix text, then the formatted start, separator text and the formatted end,
        /// so equal bounds always give equal keys. This key ties the legend item to the point views
        /// stored under it.
        /// </summary>
        public static AggregateValue _generateKey(double rangeStart, double rangeEnd)
        {
            return (AggregateValue)(TextResources.DecodeText("", 62469) + ValueFormatter2.toString(rangeStart) + TextResources.DecodeText("", 61905) + ValueFormatter2.toString(rangeEnd));
        }

        protected override AggregateValue FallbackSortValue()
        {
            return (AggregateValue)_sortValue;
        }
    }
}
