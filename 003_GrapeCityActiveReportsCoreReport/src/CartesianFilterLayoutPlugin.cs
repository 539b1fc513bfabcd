/*
 * Supplies the negative-value filter layout to the chart plugin system. buildPlotLayout returns a
 * new CartesianFilterLayout only for a pie-style bar view whose config list names this plugin; in
 * every other case it returns null. Name, Type and priority are looked up once in the constructor,
 * and defaultPlugin is a shared instance.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class CartesianFilterLayoutPlugin : IPlotLayoutBuilder, IInterfaceQuery, IPlugin
    {
        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        public static readonly CartesianFilterLayoutPlugin defaultPlugin = new CartesianFilterLayoutPlugin();

        public CartesianFilterLayoutPlugin()
        {
            Name = TextResources.DecodeText("", 59378);
            Type = TextResources.DecodeText("", 60315);
            priority = ChartDataLoader.GetDoubleValue(36);
        }

        public IPlotLayout buildPlotLayout(ICartesianPlotView plotView, List<IPluginConfig> configs)
        {
            // The checks short-circuit, so a null or empty list returns null before any view
            // check. At least one config must match, and duplicate matches make no difference.
            if (configs != null
                && configs.Count > 0
                && ArrayExtensions.filter(configs, new Func<IPluginConfig, bool>(IsMatchingConfig)).Count > 0
                && plotView is IBarSeriesView barView
                && barView._isPie())
            {
                return new CartesianFilterLayout();
            }
            return null;
        }

        public IInterfaceQuery queryInterface(string type)
        {
            // The plugin answers for two interface names and returns null for any other name.
            if (type == TextResources.DecodeText("", 59382) || type == TextResources.DecodeText("", 60665))
                return this;
            return null;
        }

        private bool IsMatchingConfig(IPluginConfig config)
        {
            // Both type and name must equal this plugin's values, compared with ordinal string
            // equality.
            if (config.type == Type)
                return config.name == Name;
            return false;
        }
    }
}
