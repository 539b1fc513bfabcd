/*
 * A plugin that builds the size legend view. A shared default instance holds its name, type and
 * priority, answers interface queries for two names with itself, and creates a LegendItemView only
 * for legends that are available, of size type and implement ISizeLegend.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SizeLegendViewPlugin : ILegendViewBuilder, IInterfaceQuery, IPlugin
    {
        private string _name;

        private string _type;

        private double _priority;

        public SizeLegendViewPlugin()
        {
            // Name, priority and type are fixed when the object is constructed, because their
            // setters are private.
            Name = TextResources.DecodeText("", 58713);
            priority = ChartDataLoader.GetDoubleValue(1);
            Type = TextResources.DecodeText("", 62143);
        }

        public ILegendView _buildLegendView(IPlotView2 plotView, ILegend legend)
        {
            // All three checks must pass: the legend is available, is of size type, and implements
            // ISizeLegend. Otherwise the method returns null.
            if (legend._getAvailable()
                && LegendTypeChecker._isType(legend, LegendType.Size)
                && legend is ISizeLegend sizeLegend)
            {
                return new LegendItemView(plotView, sizeLegend);
            }
            return null;
        }

        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        public string Type
        {
            get { return _type; }
            private set { _type = value; }
        }

        public double priority
        {
            get { return _priority; }
            private set { _priority = value; }
        }

        public IInterfaceQuery queryInterface(string name)
        {
            // Returns this instance for either of the two accepted names and null for any other
            // name.
            if (name == TextResources.DecodeText("", 58923) || name == TextResources.DecodeText("", 58859))
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// One shared instance, created when the type is initialised.
        /// </summary>
        public static readonly SizeLegendViewPlugin defaultPlugin = new SizeLegendViewPlugin();
    }
}
