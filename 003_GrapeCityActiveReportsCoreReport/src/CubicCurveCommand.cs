using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Represents a cubic curve path command.
    /// </summary>
    internal class CubicCurveCommand : ICurveCommand, IPathCommand, ICloneable<IPathCommand>, IValueEquatable<IPathCommand>
    {
        /// <summary>
        /// The two control points and the target are stored separately as six readonly doubles.
        /// They are set once in the constructor.
        /// </summary>
        private readonly PathCommandType _commandType;
        private readonly double _controlPoint1X;
        private readonly double _controlPoint1Y;
        private readonly double _controlPoint2X;
        private readonly double _controlPoint2Y;
        private readonly double _x;
        private readonly double _y;

        /// <summary>
        /// Initializes a new cubic curve command.
        /// </summary>
        /// <param name="controlPoint1X">X coordinate of the first control point.</param>
        /// <param name="controlPoint1Y">Y coordinate of the first control point.</param>
        /// <param name="controlPoint2X">X coordinate of the second control point.</param>
        /// <param name="controlPoint2Y">Y coordinate of the second control point.</param>
        /// <param name="x">X coordinate of the target point.</param>
        /// <param name="y">Y coordinate of the target point.</param>
        public CubicCurveCommand(double controlPoint1X, double controlPoint1Y, double controlPoint2X, double controlPoint2Y, double x, double y)
        {
            // The type is looked up from a fixed key, so every cubic curve reports the same
            // CommandType regardless of its coordinates.
            _commandType = (PathCommandType)ChartDataLoader.GetIntValue(3);
            // The coordinates are stored unchecked. A curve whose control points sit on its
            // endpoints is kept as given and is still a distinct command.
            _controlPoint1X = controlPoint1X;
            _controlPoint1Y = controlPoint1Y;
            _controlPoint2X = controlPoint2X;
            _controlPoint2Y = controlPoint2Y;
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
        /// X coordinate of the first control point.
        /// </summary>
        public double ControlPoint1X
        {
            get
            {
                return _controlPoint1X;
            }
        }

        /// <summary>
        /// Y coordinate of the first control point.
        /// </summary>
        public double ControlPoint1Y
        {
            get
            {
                return _controlPoint1Y;
            }
        }

        /// <summary>
        /// X coordinate of the second control point.
        /// </summary>
        public double ControlPoint2X
        {
            get
            {
                return _controlPoint2X;
            }
        }

        /// <summary>
        /// Y coordinate of the second control point.
        /// </summary>
        public double ControlPoint2Y
        {
            get
            {
                return _controlPoint2Y;
            }
        }

        /// <summary>
        /// X coordinate of the target point.
        /// </summary>
        public double X
        {
            get
            {
                return _x;
            }
        }

        /// <summary>
        /// Y coordinate of the target point.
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
            // The arguments must keep the order control point 1, control point 2, then target.
            // Swapping the two control points would compile but reverse the curve's shape, and the
            // copy would fail equalsWith.
            return new CubicCurveCommand(ControlPoint1X, ControlPoint1Y, ControlPoint2X, ControlPoint2Y, X, Y);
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
            // The reference check makes an instance equal to itself even when a coordinate is NaN,
            // which the == comparisons below would reject.
            if ((object)this == (object)other)
            {
                return true;
            }
            // Only a CubicCurveCommand or a derived type can match. A QuadraticCurveCommand with
            // the same target is never equal.
            CubicCurveCommand curve = other as CubicCurveCommand;
            if (curve == null)
            {
                return false;
            }
            // All six coordinates are compared exactly in order. Control point 1 is matched
            // against control point 1, so a curve with swapped control points is not equal.
            return ControlPoint1X == curve.ControlPoint1X
                && ControlPoint1Y == curve.ControlPoint1Y
                && ControlPoint2X == curve.ControlPoint2X
                && ControlPoint2Y == curve.ControlPoint2Y
                && X == curve.X
                && Y == curve.Y;
        }
    }
}
