using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Represents a quadratic curve path command.
    /// </summary>
    internal class QuadraticCurveCommand : IQuadraticCommand, IPathCommand, ICloneable<IPathCommand>, IValueEquatable<IPathCommand>
    {
        /// <summary>
        /// A single control point plus the target is stored. All values are readonly and set once.
        /// </summary>
        private readonly PathCommandType _commandType;
        private readonly double _controlPointX;
        private readonly double _controlPointY;
        private readonly double _x;
        private readonly double _y;

        /// <summary>
        /// Initializes a new quadratic curve command.
        /// </summary>
        /// <param name="controlPointX">X coordinate of the control point.</param>
        /// <param name="controlPointY">Y coordinate of the control point.</param>
        /// <param name="x">target point X.</param>
        /// <param name="y">target point Y.</param>
        public QuadraticCurveCommand(double controlPointX, double controlPointY, double x, double y)
        {
            // The type is looked up from a fixed key, so every quadratic curve reports the same
            // CommandType.
            _commandType = (PathCommandType)ChartDataLoader.GetIntValue(14);
            _controlPointX = controlPointX;
            _controlPointY = controlPointY;
            _x = x;
            _y = y;
        }

        /// <summary>
        /// The type of the current path command.
        /// </summary>
        public PathCommandType CommandType
        {
            get
            {
                return _commandType;
            }
        }

        /// <summary>
        /// X coordinate of the control point.
        /// </summary>
        public double ControlPointX
        {
            get
            {
                return _controlPointX;
            }
        }

        /// <summary>
        /// Y coordinate of the control point.
        /// </summary>
        public double ControlPointY
        {
            get
            {
                return _controlPointY;
            }
        }

        /// <summary>
        /// target point X.
        /// </summary>
        public double X
        {
            get
            {
                return _x;
            }
        }

        /// <summary>
        /// target point Y.
        /// </summary>
        public double Y
        {
            get
            {
                return _y;
            }
        }

        /// <summary>
        /// copy it to another path command object
        /// </summary>
        /// <returns>copy result</returns>
        public IPathCommand clone()
        {
            // The constructor takes the control point first and the target second. Swapping them
            // would compile but change the curve, and the copy would fail equalsWith.
            return new QuadraticCurveCommand(ControlPointX, ControlPointY, X, Y);
        }

        /// <summary>
        /// Indicate whether the supplied command is equal to current object.
        /// </summary>
        /// <param name="other">other instance of command to be compared</param>
        /// <returns>true implies they are the same.</returns>
        public bool equalsWith(IPathCommand other)
        {
            // A null argument is never equal.
            if (other == null)
            {
                return false;
            }
            // The reference check makes an instance equal to itself even when a coordinate is NaN.
            if ((object)this == (object)other)
            {
                return true;
            }
            // Only a QuadraticCurveCommand or a derived type can match. A CubicCurveCommand is
            // never equal, even one whose control points coincide.
            QuadraticCurveCommand curve = other as QuadraticCurveCommand;
            if (curve == null)
            {
                return false;
            }
            // All four coordinates are compared exactly with ==. Any new field must be added here
            // and in clone, or copies and comparisons will drift apart.
            return ControlPointX == curve.ControlPointX
                && ControlPointY == curve.ControlPointY
                && X == curve.X
                && Y == curve.Y;
        }
    }
}
