/*
 * Acts as a plugin named and typed "text" with priority 0 that builds text overlay definitions. It
 * handles only area, line, bar, pie and scatter plot definitions, and turns an annotation group,
 * an annotation item or a "legend" condition option into a TextOverlayDefinition. It returns null
 * for any other plot or option. queryInterface returns the plugin itself for two interface names,
 * so callers locate this builder by name.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TextOverlayPlugin : IOverlayDefinitionFactory, IPlugin, IInterfaceQuery
    {
        private string name;
        private string type;
        private double priority;

        /// <summary>
        /// A shared instance that callers can use instead of constructing their own.
        /// </summary>
        public static readonly TextOverlayPlugin _defaultPlugin = new TextOverlayPlugin();

        public TextOverlayPlugin()
        {
            Name = "text";
            Type = "text";
            Priority = 0.0;
        }

        public string Name
        {
            get
            {
                return name;
            }
            private set
            {
                name = value;
            }
        }

        public string Type
        {
            get
            {
                return type;
            }
            private set
            {
                type = value;
            }
        }

        public double Priority
        {
            get
            {
                return priority;
            }
            private set
            {
                priority = value;
            }
        }

        /// <summary>
        /// Exposes the public Priority property through the lowercase IPlugin member.
        /// </summary>
        double IPlugin.priority => Priority;

        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 plotDefinition, IChartOption option, IPluginConfig config)
        {
            if (plotDefinition is IAreaChartModel || plotDefinition is ILineChartModel || plotDefinition is IBarChartModel || plotDefinition is IPieChartModel || plotDefinition is IScatterChartModel)
            {
                // Order matters: an option that is both a group and an item takes the group
                // branch.
                if (option is IAnnotationGroup)
                {
                    return new TextOverlayDefinition(plotDefinition, option as IAnnotationGroup);
                }

                if (option is IAnnotationItem)
                {
                    IAnnotationItem item = option as IAnnotationItem;
                    // Stays null unless the item implements IStrictModeOption, so the annotation
                    // receives strict mode only when the item defines it.
                    bool? strictMode = null;
                    if (item is IStrictModeOption)
                    {
                        strictMode = ((IStrictModeOption)item)._strictMode;
                    }
                    // The annotation is built from the item's raw option, and _copy then brings
                    // over the item's remaining settings.
                    CustomLabelAnnotation annotation = new CustomLabelAnnotation(item.option(), strictMode);
                    annotation._copy(item);
                    return new TextOverlayDefinition(plotDefinition, annotation);
                }

                if (option is ConditionOption)
                {
                    ConditionOption condition = option as ConditionOption;
                    // Only conditions whose type is exactly "legend" produce an overlay; any other
                    // condition falls through to the null return.
                    if (condition.type == "legend")
                    {
                        bool? strictMode2 = null;
                        if (condition is IStrictModeOption)
                        {
                            strictMode2 = ((IStrictModeOption)condition)._strictMode;
                        }
                        return new TextOverlayDefinition(plotDefinition, new CustomLabelAnnotation(option.option(), strictMode2));
                    }
                }
            }

            return null;
        }

        public IInterfaceQuery queryInterface(string interfaceName)
        {
            // Returns this plugin for "IOverlayDefinitionBuilder2d" or "default" and null for any
            // other name, such as "IPlugin".
            if (!(interfaceName == "IOverlayDefinitionBuilder2d") && interfaceName != "default")
            {
                return null;
            }

            return this;
        }
    }
}
