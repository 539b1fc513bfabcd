using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Represents a path command that targets a single point.
    /// </summary>
    internal class LineToCommand : IMoveCommand, IPathCommand, ICloneable<IPathCommand>, IValueEquatable<IPathCommand>
    {
        /// <summary>
        /// The point is the only data besides the type, and both are fixed at construction.
        /// </summary>
        private readonly PathCommandType _commandType;
        private readonly double _x;
        private readonly double _y;

        /// <summary>
        /// Initializes a new command for the given point.
        /// </summary>
        /// <param name="x">point on the X axis.</param>
        /// <param name="y">point on the Y axis.</param>
        public LineToCommand(double x, double y)
        {
            // The type is looked up from a fixed key. It differs from the key used by
            // MoveToCommand, so a line and a move to the same point report different types.
            _commandType = (PathCommandType)ChartDataLoader.GetIntValue(0);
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
        /// X coordinate of the point.
        /// </summary>
        public double X
        {
            get
            {
                return _x;
            }
        }

        /// <summary>
        /// Y coordinate of the point.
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
            return new LineToCommand(X, Y);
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
            // The reference check makes an instance equal to itself even with NaN coordinates.
            if ((object)this == (object)other)
            {
                return true;
            }
            // Only a LineToCommand or a derived type can match. A MoveToCommand to the same point
            // is never equal.
            LineToCommand command = other as LineToCommand;
            if (command == null)
            {
                return false;
            }
            // Both coordinates are compared exactly with ==, so there is no tolerance for
            // rounding.
            return X == command.X && Y == command.Y;
        }
    }
}
