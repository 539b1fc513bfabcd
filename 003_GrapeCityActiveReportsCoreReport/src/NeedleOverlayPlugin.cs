/*
 * A shared plugin instance that creates needle overlay definitions, but only for area, line, bar
 * or pie plot models. A LineOverlayOption2 becomes a NeedleOverlayView directly. A ConditionOption
 * whose type matches a decoded constant is first wrapped in RangeOptions. queryInterface returns
 * this plugin for either of two decoded ids and null for any other id.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Needle extension plugin
    /// </summary>
    internal class NeedleOverlayPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// singleton instance of NeedleOverlayPlugin
        /// </summary>
        public static readonly NeedleOverlayPlugin _defaultPlugin = new NeedleOverlayPlugin();

        /// <summary>
        /// Name of NeedleOverlayPlugin
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Type of NeedleOverlayPlugin
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// Priority of NeedleOverlayPlugin
        /// </summary>
        public double priority { get; private set; }

        /// <summary>
        /// Constructor of NeedleOverlayPlugin
        /// </summary>
        public NeedleOverlayPlugin()
        {
            // The name and type come from encoded text resources, and the priority is fixed at 1.
            this.Name = TextResources.DecodeText("体暦敺桰桪歞搮愰歲敺桰桪歞搮愰歲歯敺摦摦慰搮慰搮慰搮慰搮歲敺桰桪歞搮愰歲散歫敺歫敺歪摯歪摯歪摯歪摯歯敺歫敺歪摯歪摯敳歪敫歫敺桰桪", 62936);
            this.Type = TextResources.DecodeText("歫敺", 62936);
            this.priority = 1;
        }

        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 plot, IChartOption option, IPluginConfig config)
        {
            // Plots of any other kind get no overlay, as a null result.
            if (!(plot is IAreaChartModel) && !(plot is ILineChartModel) && !(plot is IBarChartModel) && !(plot is IPieChartModel))
            {
                return null;
            }

            // LineOverlayOption2 is checked first, so an option of that type never reaches the
            // ConditionOption branch.
            if (option is LineOverlayOption2)
            {
                return new NeedleOverlayView(plot, option as LineOverlayOption2);
            }

            if (option is ConditionOption)
            {
                var overlayOption = option as ConditionOption;
                if (overlayOption.type == TextResources.DecodeText("", 62988))
                {
                    // strictMode is null when the option does not implement IStrictModeOption. The
                    // raw option values and this flag go into RangeOptions.
                    bool? strictMode = (overlayOption as IStrictModeOption)?._strictMode;
                    return new NeedleOverlayView(plot, new RangeOptions(option.option(), strictMode));
                }
            }

            return null;
        }

        public IInterfaceQuery queryInterface(string id)
        {
            if (id == TextResources.DecodeText("摦摦摦敺摦摦摦敺歪敳歪敫敳歪榫慨歲歲搰慨搱慪摤摯摪摱摪摱摲摪慨搰慯摤慨歲歲歲歲慤慢慡摥慯愰愰愰摦愰愰歪愰愰歪敳敺敺歺摦榫愰愰愰愰摦敫敳敺歲歲歝敳敺歪歺搯摮敳敺榫愰榫愰榫愰歪", 62912)
                || id == TextResources.DecodeText("書書", 60378))
            {
                return this;
            }
            return null;
        }
    }

}
