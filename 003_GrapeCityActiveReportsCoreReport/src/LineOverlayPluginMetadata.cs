/*
 * A plugin named System.Overlay.Line that turns chart options into line overlay definitions for
 * area, line, bar and pie plots. It returns null for any other plot or option. It accepts a
 * LineOverlayOption directly, or a ConditionOption whose type is LineOverlayOption, which is
 * rebuilt as a SpanOption.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LineOverlayPluginMetadata : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 overlayLib, IChartOption defxmllabel, IPluginConfig chartLabel)
        {
            if ((overlayLib is IAreaChartModel) || ((overlayLib is ILineChartModel) || ((overlayLib is IBarChartModel) || (overlayLib is IPieChartModel))))
            {
                if (defxmllabel is LineOverlayOption)
                {
                    var option = defxmllabel as LineOverlayOption;
                    return new NeedleOverlayBase<LineOverlayOption>(overlayLib, option);
                }

                if (defxmllabel is ConditionOption)
                {
                    var option = defxmllabel as ConditionOption;
                    if (option.type == "LineOverlayOption")
                    {
                        // Strict mode is null unless the option implements IStrictModeOption.
                        bool? strictMode = (option is IStrictModeOption) == false ? default(bool?) : (option as IStrictModeOption)._strictMode;
                        return new NeedleOverlayBase<LineOverlayOption>(overlayLib, new SpanOption(defxmllabel.option(), strictMode));
                    }
                }
            }

            // Null tells the caller that this plugin doesn't handle the plot or option.
            return null;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        public IInterfaceQuery queryInterface(string targetTypeName)
        {
            // The plugin answers for itself under both keys and returns null for any other name.
            if ((targetTypeName == "cat:dka") || (targetTypeName == "cat:agb"))
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// A shared instance, built with the constructor's fixed name and type and zero priority.
        /// </summary>
        public static readonly LineOverlayPluginMetadata _defaultPlugin = new LineOverlayPluginMetadata();

        public LineOverlayPluginMetadata()
        {
            Name = "System.Overlay.Line";
            priority = 0;
            Type = "System.Overlay.Line";
        }
    }
}
