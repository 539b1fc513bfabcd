/*
 * Turns chart options into reference-band overlay definitions. _buildOverlayDefinition accepts
 * only area, line, bar and pie plot definitions. It returns a ReferenceBandOverlayDefinition
 * either straight from a ReferenceBandOption or from a ConditionOption of one particular type
 * after converting it to AxisRangeOptions; every other input yields null. _defaultPlugin is a
 * single shared instance.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class OverlayPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 plotDefinition, IChartOption option, IPluginConfig config)
        {
            if (plotDefinition is IAreaChartModel ||
                plotDefinition is ILineChartModel ||
                plotDefinition is IBarChartModel ||
                plotDefinition is IPieChartModel)
            {
                // A ReferenceBandOption returns here whatever its contents, so the ConditionOption
                // path is never tried for it; a band that lacks either start or end yields no
                // overlay.
                if (option is ReferenceBandOption)
                {
                    ReferenceBandOption referenceBand = option as ReferenceBandOption;
                    if (referenceBand.start.HasValue && referenceBand.end.HasValue)
                    {
                        return new ReferenceBandOverlayDefinition(plotDefinition, referenceBand);
                    }
                    return null;
                }

                if (option is ConditionOption)
                {
                    ConditionOption condition = option as ConditionOption;
                    if (condition.type == TextResources.DecodeText("", 62341))
                    {
                        // Strict mode is passed only when the condition implements
                        // IStrictModeOption; otherwise it is null.
                        bool? strictMode = condition is IStrictModeOption ? ((IStrictModeOption)condition)._strictMode : null;
                        AxisRangeOptions axisRange = new AxisRangeOptions(option.option(), strictMode);
                        // As with a direct band, both ends must be present after the conversion.
                        if (axisRange.start.HasValue && axisRange.end.HasValue)
                        {
                            return new ReferenceBandOverlayDefinition(plotDefinition, axisRange);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Name and Type hold the same string.
        /// </summary>
        public string Name { get; private set; } = "referenceBand파파";

        public string Type { get; private set; } = "referenceBand파파";

        public double priority { get; private set; } = 5.0;

        /// <summary>
        /// Returns this plugin for either of the two accepted names and null for any other name.
        /// </summary>
        public IInterfaceQuery queryInterface(string a)
        {
            if (a == "onMeasure" || a == TextResources.DecodeText("", 61060))
            {
                return this;
            }
            return null;
        }

        public static readonly OverlayPlugin _defaultPlugin = new OverlayPlugin();
    }
}
