/*
 * Holds a Cartesian point next to a radius and an angle. The three are stored independently, so
 * nothing keeps point consistent with radius and angle; whoever writes one must update the others.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PolarPoint
    {
        private IPoint _point;
        private double _radius;
        private double _angle;
        public IPoint point
        {
            get
            {
                return _point;
            }
            set
            {
                _point = value;
            }
        }
        public double radius
        {
            get
            {
                return _radius;
            }
            set
            {
                _radius = value;
            }
        }
        public double angle
        {
            get
            {
                return _angle;
            }
            set
            {
                _angle = value;
            }
        }
    }
}
