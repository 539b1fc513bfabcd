/*
 * A plugin that builds trendline overlay definitions, but only for area, line, bar and pie plot
 * definitions. A CumulativeAverageOption is wrapped directly in a TrendlineOverlay. A
 * ConditionOption whose type matches a resource string becomes MovingAverageSettings carrying its
 * strict-mode flag. Every other option yields null. One shared instance is exposed as
 * _defaultPlugin, and its properties can only be set internally.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System;

    /// <summary>
    /// 移动平均趋势线覆盖层插件
    /// </summary>
    internal class FunctionalTrendlinePlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// name
        /// </summary>
        private string pluginName;

        /// <summary>
        /// type
        /// </summary>
        private string pluginType;

        /// <summary>
        /// priority
        /// </summary>
        private double pluginPriority;

        /// <summary>
        /// 构造
        /// </summary>
        public FunctionalTrendlinePlugin()
        {
            // Name and Type take the same decoded value, and priority comes from ChartDataLoader.
            Name = TextResources.DecodeText("", 58270);
            Type = TextResources.DecodeText("", 58270);
            priority = ChartDataLoader.GetDoubleValue(0);
        }

        /// <summary>
        /// _defaultPlugin
        /// </summary>
        public static readonly FunctionalTrendlinePlugin _defaultPlugin = new FunctionalTrendlinePlugin();

        /// <summary>
        /// 创建覆盖层定义
        /// </summary>
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 plotDefinition, IChartOption option, IPluginConfig config)
        {
            // Plot definitions outside these four kinds get null, so this plugin adds no overlay
            // to them.
            if (!(plotDefinition is IAreaChartModel) && !(plotDefinition is ILineChartModel) && !(plotDefinition is IBarChartModel) && !(plotDefinition is IPieChartModel))
            {
                return null;
            }

            // Tested before the ConditionOption branch, so a CumulativeAverageOption never reaches
            // the type-string comparison.
            if (option is CumulativeAverageOption)
            {
                CumulativeAverageOption averageOption = (CumulativeAverageOption)option;
                return new TrendlineOverlay(plotDefinition, averageOption);
            }

            ConditionOption conditionOption = option as ConditionOption;
            if (conditionOption == null || conditionOption.type != TextResources.DecodeText("", 61634))
            {
                return null;
            }

            // Without IStrictModeOption the flag is null. The settings are built from
            // option.option() together with that flag.
            System.Nullable<bool> strictMode = conditionOption is IStrictModeOption ? ((IStrictModeOption)conditionOption)._strictMode : null;
            return new TrendlineOverlay(plotDefinition, new MovingAverageSettings(option.option(), strictMode));
        }

        /// <summary>
        /// plugin name
        /// </summary>
        public string Name
        {
            get
            {
                return pluginName;
            }

            private set
            {
                pluginName = value;
            }
        }

        /// <summary>
        /// plugin type
        /// </summary>
        public string Type
        {
            get
            {
                return pluginType;
            }

            private set
            {
                pluginType = value;
            }
        }

        /// <summary>
        /// priority
        /// </summary>
        public double priority
        {
            get
            {
                return pluginPriority;
            }

            private set
            {
                pluginPriority = value;
            }
        }

        /// <summary>
        /// 获取指定接口方法
        /// </summary>
        public IInterfaceQuery queryInterface(string interfaceName)
        {
            // Returns this instance for either of two resource-defined interface names and null
            // for all others.
            if (!(interfaceName == TextResources.DecodeText("", 59145)))
            {
                if (!(interfaceName == TextResources.DecodeText("", 62576)))
                {
                    return null;
                }
            }

            return this;
        }
    }
}
