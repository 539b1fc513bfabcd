/*
 * Immutable position where either coordinate may be absent. The x and y passed to the constructor
 * are stored as nullable doubles and returned unchanged by the getters, so callers must handle
 * null on either axis.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Basic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class NullablePoint : IPosition
    {
        private readonly double? _x;
        private readonly double? _y;

        /**
         * @constructor
         * @param x
         * @param y
         */
        public NullablePoint(double? x, double? y)
        {
            _x = x;
            _y = y;
        }

        /**
         * get x
         */
        public double? _getX()
        {
            return _x;
        }

        /**
         * get y
         */
        public double? _getY()
        {
            return _y;
        }
    }
}
