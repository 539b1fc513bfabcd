namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // A part of a chart definition that belongs to an owner (the chart, plot area or plot it was made for),
    // and takes its plugins and images from it.
    internal abstract class ChartElement<TOwner> where TOwner : IChartPluginHost
    {
        protected ChartElement(TOwner owner)
        {
            this.owner = owner;
        }

        protected TOwner owner { get; }

        public PluginCollection _pluginCollection => owner._pluginCollection;

        public IImageProvider _imageProvider => owner._imageProvider;
    }
}
