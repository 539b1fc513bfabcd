/*
 * Supplies a plot layout for funnel bar series that are stacked. buildPlotLayout returns a
 * ReversedStackedSeriesPlot only when the config list holds an entry matching this plugin's type
 * and name, the view is an IBarSeriesView, and the view reports both funnel and stack. Every other
 * case returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class FunnelStackLayoutPlugin : IPlotLayoutBuilder, IInterfaceQuery, IPlugin
    {
        public FunnelStackLayoutPlugin()
        {
            Name = TextResources.DecodeText("ghX", 60674);
            Type = TextResources.DecodeText("sew1", 58394);
            priority = ChartDataLoader.GetDoubleValue(36);
        }

        public IPlotLayout buildPlotLayout(ICartesianPlotView a, List<IPluginConfig> b)
        {
            // The null test comes before the count, so Count is never read on a null list; both
            // count checks compare against the same loader value.
            if (b == null || b.Count <= ChartDataLoader.GetIntValue(0))
            {
                return null;
            }
            if (ArrayExtensions.filter(b, IsOwnConfig).Count <= ChartDataLoader.GetIntValue(0))
            {
                return null;
            }
            if (!(a is IBarSeriesView))
            {
                return null;
            }
            var c = (IBarSeriesView)a;
            if (!c._isFunnel())
            {
                return null;
            }
            if (c._isStack())
            {
                return new ReversedStackedSeriesPlot();
            }
            return null;
        }

        public static readonly FunnelStackLayoutPlugin defaultPlugin = new FunnelStackLayoutPlugin();

        /// <summary>
        /// A config must match both type and name, so one that shares only one of them is ignored.
        /// </summary>
        private bool IsOwnConfig(IPluginConfig a)
        {
            return a.type == Type && a.name == Name;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        public IInterfaceQuery queryInterface(string a)
        {
            return a == TextResources.DecodeText("muh", 60870) || a == TextResources.DecodeText("wuj", 60444) ? this : null;
        }
    }
}
