/*
 * Declares the polar coordinate-system view, which reports its radius and center, converts between
 * IPoint and IPolarCoordinate values and normalizes or adjusts radians, along with the polar
 * definition's chart-type name and two delegates for comparing and accumulating AggregateValue
 * items.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IPolarCoordinateSystemView : ICoordinateSystemView,
        IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding
    {
        double _getRadius();

        IPoint _getCenter();

        IPoint _toPoint(IPolarCoordinate polar);

        IPolarCoordinate _toPolar(IPoint point);

        double _normalizeRadian(double radian);

        IPolarCoordinate _adjustPolarCoordinateRadian(IPolarCoordinate polar);
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class PolarCoordinateSystemDefinition : CoordinateSystemDefinitionBase, IPolarOptionHost, ICoordinateSystemDefinition, IAxisProvider, IPlotProvider
    {
        /// <summary>
        /// A const cannot implement the ChartType property of ICoordinateSystemDefinition, so reads
        /// through that interface do not return this value.
        /// </summary>
        public new const string ChartType = "Polar";
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal delegate bool ValueComparer(AggregateValue left, AggregateValue right);

    internal delegate T ValueAccumulator<T>(T accumulator, AggregateValue value);
}
