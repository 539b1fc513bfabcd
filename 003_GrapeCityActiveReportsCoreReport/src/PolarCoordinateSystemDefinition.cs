using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class PolarCoordinateSystemDefinition
    {
        /// <summary>
        /// A polar coordinate system, with its views built by the polar builder unless another is given.
        /// </summary>
        public PolarCoordinateSystemDefinition(IPlotAreaDefinition plotArea, string chartType, HAlign? hAlign, VAlign? vAlign, ICoordinateSystemViewBuilder viewBuilder = null)
            : base(plotArea, chartType, hAlign, vAlign, viewBuilder ?? PolarCoordinateSystemBuilder.Instance)
        {
        }
    }
}
