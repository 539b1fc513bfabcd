/*
 * Mutable pair of a radius and an angle, with a copy method and a field-by-field equality check.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PolarCoordinate : IPolarCoordinate, ICloneable<IPolarCoordinate>, IValueEquatable<IPolarCoordinate>
    {
        private double radius;
        private double radian;

        public PolarCoordinate(double radius, double radian)
        {
            _radius = radius;
            _radian = radian;
        }

        public double _radius
        {
            get { return radius; }
            set { radius = value; }
        }

        public double _radian
        {
            get { return radian; }
            set { radian = value; }
        }

        public IPolarCoordinate clone()
        {
            return new PolarCoordinate(_radius, _radian);
        }

        /// <summary>
        /// Exact double equality is used, so a NaN field never matches and values that differ only
        /// by rounding do not match. When the radii differ, the result is
        /// ChartDataLoader.GetIntValue(0) != 0, and a null other throws.
        /// </summary>
        public bool equalsWith(IPolarCoordinate other)
        {
            if (_radius == other._radius)
            {
                return _radian == other._radian;
            }

            return ChartDataLoader.GetIntValue(0) != 0;
        }
    }
}
