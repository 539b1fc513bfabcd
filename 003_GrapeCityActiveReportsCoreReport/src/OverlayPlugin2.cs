/*
 * Builds the reference-line overlay for area, line, bar and pie plot models, acting as a plugin
 * that a host finds by name and interface name. _buildOverlayDefinition accepts either a
 * ReferenceLineOption as it is or a ConditionOption whose type is "referenceBand", which it
 * rewraps into ReferenceLineOptions. Every other model or option yields null, meaning no overlay
 * is built.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    ///<internalonly/>
    internal class OverlayPlugin2 : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        public OverlayPlugin2()
        {
            Name = "referenceBandOverlayUI";
            Type = "overlay";
            priority = 0;
        }

        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 model, IChartOption option, IPluginConfig optionModelBuilder)
        {
            if (
                (model is IAreaChartModel) ||
                (model is ILineChartModel) ||
                (model is IBarChartModel) ||
                (model is IPieChartModel)
            )
            {
                if (option is ReferenceLineOption)
                {
                    var leftPart = option as ReferenceLineOption;
                    return new ReferenceLineOverlay(model, leftPart);
                }
                if (option is ConditionOption)
                {
                    var leftPart = option as ConditionOption;
                    if (leftPart.type == "referenceBand")
                    {
                        bool? strictMode;
                        // Strict mode is carried over only when the condition option implements
                        // IStrictModeOption; otherwise null is passed, which leaves the choice
                        // unset.
                        if (leftPart is IStrictModeOption strictModeOption)
                        {
                            strictMode = strictModeOption._strictMode;
                        }
                        else
                        {
                            strictMode = default(bool?);
                        }
                        return new ReferenceLineOverlay(model, new ReferenceLineOptions(option.option(), strictMode));
                    }
                }
            }
            return null;
        }
        public string Name
        {
            get; private set;
        }
        public string Type
        {
            get; private set;
        }
        public double priority
        {
            get; private set;
        }
        public IInterfaceQuery queryInterface(string pluginName)
        {
            // Answers with itself for exactly these two interface names and null for any other
            // name.
            if (pluginName == "INamedExtensionComponent" || pluginName == "IOverlayPlugin")
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// Shared instance; Name, Type and priority have private setters, so they keep the values
        /// set in the constructor.
        /// </summary>
        public static readonly OverlayPlugin2 _defaultPlugin = new OverlayPlugin2();
    }
}
