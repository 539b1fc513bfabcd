/*
 * Builds a straight segment through the center (offx, offy), tilted by an angle, and keeps its two
 * endpoints and that center for later reads.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AxisLabelView2
    {
        private IPoint _startPoint;
        private IPoint _endPoint;
        private double _angle;
        private readonly double _centerX;
        private readonly double _centerY;
        public IPoint startPoint { get => _startPoint; set => _startPoint = value; }
        public IPoint endPoint { get => _endPoint; set => _endPoint = value; }
        /// <summary>
        /// Setting angle later leaves startPoint and endPoint where the constructor put them.
        /// </summary>
        public double angle { get => _angle; set => _angle = value; }
        public AxisLabelView2(double offx, double offy, double len1, double len2, double a1)
        {
            _centerX = offx;
            _centerY = offy;
            angle = a1;
            endPoint = new Point2D(0.0d, 0.0d);
            // endPoint lies len2 along the angle, with Y reduced by cos, so at angle 0 it is
            // (offx, offy - len2).
            endPoint.X = offx + MathHelper.sin(angle) * len2;
            endPoint.Y = offy - MathHelper.cos(angle) * len2;
            startPoint = new Point2D(0.0d, 0.0d);
            // startPoint lies len1 the opposite way, so the segment spans len1 + len2 through the
            // center.
            startPoint.X = offx - MathHelper.sin(angle) * len1;
            startPoint.Y = offy + MathHelper.cos(angle) * len1;
        }
        public double cx => _centerX;
        public double cy => _centerY;
    }
}
