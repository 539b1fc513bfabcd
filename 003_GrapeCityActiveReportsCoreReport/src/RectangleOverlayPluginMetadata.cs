/*
 * A plugin named System.Overlay.Rectangle that turns chart options into TextOverlayDefinition2
 * instances for area, line, bar and pie plots. It returns null for any other plot or option. An
 * IImageLabel is used directly, while a ConditionOption whose type is RectangleOverlayOption is
 * rebuilt as an ImageAnnotation from its option data and strict mode.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RectangleOverlayPluginMetadata : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 overlayLib, IChartOption defxmllabel, IPluginConfig chartLabel)
        {
            if ((overlayLib is IAreaChartModel) || ((overlayLib is ILineChartModel) || ((overlayLib is IBarChartModel) || (overlayLib is IPieChartModel))))
            {
                if (defxmllabel is IImageLabel)
                {
                    var option = defxmllabel as IImageLabel;
                    return new TextOverlayDefinition2(overlayLib, option);
                }

                if (defxmllabel is ConditionOption)
                {
                    var option = defxmllabel as ConditionOption;
                    if (option.type == "RectangleOverlayOption")
                    {
                        // Strict mode stays null when the option doesn't implement
                        // IStrictModeOption.
                        bool? strictMode = (option is IStrictModeOption) == false ? default(bool?) : (option as IStrictModeOption)._strictMode;
                        return new TextOverlayDefinition2(overlayLib, new ImageAnnotation(defxmllabel.option(), strictMode));
                    }
                }
            }

            // Null means this plugin does not handle that plot and option.
            return null;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        public IInterfaceQuery queryInterface(string targetTypeName)
        {
            // Both keys return the plugin itself; any other name gets null.
            if ((targetTypeName == "cat:dka") || (targetTypeName == "cat:agb"))
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// A shared instance; the constructor fixes its name and type and sets its priority to 0.
        /// </summary>
        public static readonly RectangleOverlayPluginMetadata _defaultPlugin = new RectangleOverlayPluginMetadata();

        public RectangleOverlayPluginMetadata()
        {
            Name = "System.Overlay.Rectangle";
            priority = 0;
            Type = "System.Overlay.Rectangle";
        }
    }
}
