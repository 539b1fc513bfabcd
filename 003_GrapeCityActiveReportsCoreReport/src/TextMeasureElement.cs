/*
 * A formatting plugin that hands each value to the label formatter when no format string is given
 * and to the text layout service otherwise; build returns the element itself, and queryInterface
 * answers for the plugin, path builder and formatter names.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The renderer's string formatting plugin: the chart's values are formatted by the report's text
    /// layout service (its format strings and culture); values with no format as the chart's labels are.
    /// </summary>
    internal class TextMeasureElement : IPathBuilder, IFormatter, IInterfaceQuery, IPlugin
    {
        private readonly ITextLayoutService textLayoutService;
        private readonly LabelFormatter labelFormatter = new LabelFormatter();

        public TextMeasureElement(ITextLayoutService textLayoutService)
        {
            this.textLayoutService = textLayoutService;
            Name = nameof(TextMeasureElement);
            Type = TextResources.DecodeText("", 57592);
            priority = 1;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        public IFormatter build()
        {
            return this;
        }

        public string format(string format, AggregateValue value, string locale = null)
        {
            // A missing value, or one whose Value is null, formats as an empty string before
            // either formatter is consulted.
            if (value?.Value == null)
                return "";
            // For example, format "N2" on 3.5 goes to the text layout service, which ignores the
            // locale argument; a null or empty format goes to the label formatter with the same
            // arguments, locale included.
            return string.IsNullOrEmpty(format) ? labelFormatter.format(format, value, locale) : textLayoutService.Format(value.Value, format);
        }

        public string defaultFormat(GrapeCity.DataVisualization.Options.DataType type, bool? percentage)
        {
            return labelFormatter.defaultFormat(type, percentage);
        }

        public IInterfaceQuery queryInterface(string name)
        {
            return name == nameof(IPlugin) || name == nameof(IPathBuilder) || name == nameof(IFormatter) ? this : null;
        }
    }
}
