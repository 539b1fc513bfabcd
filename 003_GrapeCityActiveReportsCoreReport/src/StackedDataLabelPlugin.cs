/*
 * Builds a StackedDataLabelDefinition from data label options and a plugin config. Options with a
 * different scope, a missing config and three excluded plot types all yield null. Config arguments
 * that are already a label layout are used directly. Otherwise a PointLabelOptions2 is built from
 * their JSON option and their strict-mode flag.
 */
using System;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class StackedDataLabelPlugin : IDataLabelDefinitionBuilder, IInterfaceQuery, IPlugin
    {
        public StackedDataLabelPlugin()
        {
            Name = TextResources.DecodeText("din", 61949);
            Type = TextResources.DecodeText("uhZ", 57783);
            priority = ChartDataLoader.GetDoubleValue(36);
        }

        public IDataLabelDefinition _buildDataLabelDefinition(IPlotDefinition2 a, DataLabelOptions2 b, IPluginConfig c)
        {
            if (b.scope == TextResources.DecodeText("nVrZ", 58588) && c != null)
            {
                if(a._getType()== TextResources.DecodeText("zRY", 57817) || a._getType() == TextResources.DecodeText("jop1", 60131) || a._getType() == TextResources.DecodeText("pIL", 60410))
                {
                    return null;
                }
                var d = c.arguments;
                bool? e = null;
                // Strict mode stays null unless the arguments carry it.
                if (d is IStrictModeOption)
                {
                    var f = (IStrictModeOption)d;
                    e = f._strictMode;
                }
                IDataLabelLayout g;
                if (!(d is IDataLabelLayout))
                {
                    // Null arguments still produce layout options, built from a null JSON element.
                    JsonElement? h = null;
                    if (d != null)
                    {
                        h = d.option();
                    }
                    var i = new PointLabelOptions2(h, e);
                    g = i;
                }
                else
                {
                    g = (IDataLabelLayout)d;
                }
                var j = g;
                // The layout's own scope is checked again, so arguments with another scope give no
                // definition even when the options scope matched.
                if (j.scope == TextResources.DecodeText("nVrZ", 58588))
                {
                    return new StackedDataLabelDefinition(a, j);
                }
            }
            return null;
        }

        public static readonly StackedDataLabelPlugin defaultPlugin = new StackedDataLabelPlugin();

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        public IInterfaceQuery queryInterface(string a)
        {
            return a == TextResources.DecodeText("mio", 60971) || a == TextResources.DecodeText("suj", 60639) ? this : null;
        }
    }
}
