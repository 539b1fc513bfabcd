/*
 * Registers the builder for swapped-bar data label definitions. queryInterface returns the plugin
 * for two interface keys and null for any other key. _buildDataLabelDefinition returns a
 * definition only when the option scope matches, a config is present, the plot type matches and
 * the plot's axes are swapped. The config arguments are used as they are if they already are bar
 * label options, or wrapped otherwise.
 */
using System;
using GrapeCity.ActiveReports.Core.Data.Expression;
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.ActiveReports.Core.Rendering;
using G = GrapeCity.ActiveReports.Core.M;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SwappedBarDataLabelPlugin : IDataLabelDefinitionBuilder, IInterfaceQuery, IPlugin
    {
        // ReSharper disable once UnusedMember.Global
        public static readonly SwappedBarDataLabelPlugin defaultPlugin = new SwappedBarDataLabelPlugin();

        public SwappedBarDataLabelPlugin()
        {
            Name = G.kxm;
            Type = G.kxn;
            priority = 1;
        }

        public IInterfaceQuery queryInterface(string a)
        {
            switch (a)
            {
                case G.kxo:
                case G.krw:
                    return this;
            }

            return null;
        }

        /// <summary>
        /// Each failed check returns null rather than throwing, which leaves the plot without this
        /// definition.
        /// </summary>
        public IDataLabelDefinition _buildDataLabelDefinition(IPlotDefinition2 a, DataLabelOptions2 b, IPluginConfig c)
        {
            if (b.scope != G.swscope)
            {
                return null;
            }

            if (c == null)
            {
                return null;
            }

            if (a._getType() != G.kxp)
            {
                return null;
            }

            if (!a._plotConfigOption.swapAxes)
            {
                return null;
            }

            // With null arguments this builds BarLabelOptions from a null option and a null
            // strict-mode flag.
            var f = c.arguments as IBarDataLabel ??
                    new BarLabelOptions(c.arguments?.option(), (c.arguments as IStrictModeOption)?._strictMode);
            // The scope is checked a second time here, on the config arguments rather than on b.
            if (f.scope == G.swscope)
            {
                return new SwappedBarDataLabelDefinition(a, f);
            }

            return null;
        }

        public string Name { get; private set; }
        public string Type { get; private set; }
        public double priority { get; private set; }
    }
}
