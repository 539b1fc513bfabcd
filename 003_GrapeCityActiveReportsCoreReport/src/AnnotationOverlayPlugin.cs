using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The plugin of overlay dispatcher.
    /// </summary>
    internal class AnnotationOverlayPlugin :
        IOverlayDefinitionFactory,
        IInterfaceQuery,
        IPlugin
    {
        /// <summary>
        /// The plugin of overlay dispatcher.
        /// </summary>
        public static readonly AnnotationOverlayPlugin _defaultPlugin = new AnnotationOverlayPlugin();

        /// <summary>
        /// Constructor method.
        /// </summary>
        public AnnotationOverlayPlugin()
        {
            Name = TextResources.DecodeText("", 61847);
            Type = TextResources.DecodeText("", 61847);
            priority = ChartDataLoader.GetDoubleValue(0);
        }

        /// <summary>
        /// The plugin name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The plugin type.
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// The plugin priority.
        /// </summary>
        public double priority { get; private set; }

        /// <summary>
        /// Create overlay Definition.
        /// </summary>
        /// <param name="targetPlotDefinition">A target Definition.</param>
        /// <param name="overlayOption">Overlay data provided by the user.</param>
        /// <param name="pluginConfig">Additional information of overlay.</param>
        /// <returns><para>An overlay Definition.</para>
        /// <para>叠加层定义。</para></returns>
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 targetPlotDefinition, IChartOption overlayOption, IPluginConfig pluginConfig)
        {
            if (targetPlotDefinition is IAreaChartModel)
            {
                if (overlayOption is IStyledElement)
                {
                    var option = overlayOption as IStyledElement;
                    return new BarLineOverlayView(targetPlotDefinition, option);
                }
                else if (overlayOption is ConditionOption)
                {
                    var option = overlayOption as ConditionOption;
                    if(option.type == TextResources.DecodeText("", 62241))
                    {
                        return new BarLineOverlayView(targetPlotDefinition, new StyledElement(overlayOption.option(), option is IStrictModeOption ? ((IStrictModeOption) option)._strictMode : default(bool?)));
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Apply to expression.
        /// </summary>
        /// <param name="targetPlotDefinition">The target plot option.</param>
        /// <returns><para>If the current definition support inputing the instance,returns `true`,otherwise false.</para>
        /// <para>如果当前定义支持输入实例，则返回“true”，否则为false。</para></returns>
        public bool _isSuitFor(IPlotDefinition2 targetPlotDefinition)
        {
            return targetPlotDefinition is IAreaChartModel;
        }

        /// <summary>
        /// Returns this plugin for the interfaces it supports.
        /// </summary>
        /// <param name="interfaceName">Interface name.</param>
        /// <returns><para>This plugin, or null if the interface is not supported.</para>
        /// <para>此插件，如果不支持该接口则为 null。</para></returns>
        public IInterfaceQuery queryInterface(string interfaceName)
        {
            if (interfaceName == TextResources.DecodeText("", 58866) || interfaceName == TextResources.DecodeText("", 60190))
            {
                return this;
            }

            return null;
        }
    }
}
