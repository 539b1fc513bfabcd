using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Definition of a coordinate system without axes (the plots are laid out on their own, around a center). Its
    /// views are built by the view builder given, else by PolarCoordinateSystemBuilder.
    /// </summary>
    internal class NullLayoutDefinition : CoordinateSystemDefinitionBase, IPolarCoordinateSystemDefinition
    {
        public const string _type = "NullLayout";

        public NullLayoutDefinition(IPlotAreaDefinition plotArea, HAlign? horizontalAlign, VAlign? verticalAlign, ICoordinateSystemViewBuilder viewBuilder)
            : base(plotArea, _type, horizontalAlign, verticalAlign, viewBuilder ?? PolarCoordinateSystemBuilder.Instance)
        {
        }
    }
}
