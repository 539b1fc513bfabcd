using System;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Plug-in for series label overlapping layout
    /// </summary>
    internal class SeriesLabelLayoutPlugin : IDataLabelLayoutBuilder, IInterfaceQuery, IPlugin
    {
        #region ctor
        /// <summary>
        /// Creates <see cref="SeriesLabelLayoutPlugin"/>
        /// </summary>
        public SeriesLabelLayoutPlugin()
        {
            Name = TextResources.DecodeText("", 59579);
            Type = TextResources.DecodeText("", 59647);
            priority = ChartDataLoader.GetDoubleValue(1);
        }
        #endregion

        #region properties
        /// <summary>
        /// Plug-in name
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Plug-in type
        /// </summary>
        public string Type { get; private set; }
        /// <summary>
        /// Plug-in priority
        /// </summary>
        public double priority { get; private set; }
        #endregion

        #region override functions
        /// <summary> 
        /// Build label overlapping layout
        /// </summary>
        /// <param name="dataPointInfo">data point info</param>
        /// <returns>data overlapping layout</returns>
        public IDataLabelLayouter _buildDataLabelLayout(IPlotViewBase dataPointInfo)
        {
            if (dataPointInfo is ICartesianPlotView hbpInfo)
            {
                if (dataPointInfo is IBarSeriesView hdmInfo)
                {
                    AxisMode axisMode = hdmInfo._getCartesianPlotDefinition()._getAxisMode();
                    var needConfigChecker = 
                        (int)axisMode == ChartDataLoader.GetIntValue(3)
                        || (int)axisMode == ChartDataLoader.GetIntValue(1);
                    if (needConfigChecker)
                        return new PieLabelLayout3<ICartesianPlotView>(hdmInfo);
                }
            }
            return null;
        }
        #endregion

        #region public functions
        /// <summary>
        /// Query interface by name
        /// </summary>
        /// <param name="interfaceName">interface name</param>
        /// <returns>this plug-in if supported, otherwise null</returns>
        public IInterfaceQuery queryInterface(string interfaceName)
        {
            if (interfaceName == TextResources.DecodeText("", 58740) || interfaceName == TextResources.DecodeText("", 57668))
                return this;
            return null;
        }
        #endregion

        /// <summary>
        /// Default plug-in instance
        /// </summary>
        public static readonly SeriesLabelLayoutPlugin _defaultPlugin = new SeriesLabelLayoutPlugin();
    }
}
