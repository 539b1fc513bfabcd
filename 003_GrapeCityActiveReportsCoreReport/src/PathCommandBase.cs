using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// An arc command base holding the radii of the arc and its rotation.
    /// </summary>
    internal abstract class PathCommandBase : IEllipticalCommand, IPathCommand, ICloneable<IPathCommand>, IValueEquatable<IPathCommand>
    {
        /// <summary>
        /// All fields are readonly and set once in the constructor, so a command never changes
        /// after it is built, and clone can rebuild an equal copy from the public getters alone.
        /// </summary>
        private readonly PathCommandType _commandType;
        private readonly double _radiusX;
        private readonly double _radiusY;
        private readonly double _rotation;

        /// <summary>
        /// copy it to another path command object.
        /// </summary>
        /// <returns>copy result.</returns>
        public abstract IPathCommand clone();

        /// <summary>
        /// indicate whether the supplied command is equal to current object.
        /// </summary>
        /// <param name="other">another command instance to be compared.</param>
        /// <returns>true if they are the same.</returns>
        public abstract bool equalsWith(IPathCommand other);

        /// <summary>
        /// Represents an abstract arc path command.
        /// </summary>
        /// <param name="radiusX">The radius of the arc on the X axis.</param>
        /// <param name="radiusY">The radius of the arc on the Y axis.</param>
        /// <param name="rotation">angle.</param>
        public PathCommandBase(double radiusX, double radiusY, double rotation)
        {
            // The type comes from the same lookup key for every arc command, so
            // EllipticalArcCommand and ArcToCommand report the same CommandType. Their equalsWith
            // methods tell them apart by runtime type instead.
            _commandType = (PathCommandType)ChartDataLoader.GetIntValue(21);
            // The radii and rotation are stored as given, with no check for range, sign or NaN.
            _radiusX = radiusX;
            _radiusY = radiusY;
            _rotation = rotation;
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
        /// The radius of the arc on the X axis.
        /// </summary>
        public double RadiusX
        {
            get
            {
                return _radiusX;
            }
        }

        /// <summary>
        /// The radius of the arc on the Y axis.
        /// </summary>
        public double RadiusY
        {
            get
            {
                return _radiusY;
            }
        }

        /// <summary>
        /// angle.
        /// </summary>
        public double rotation
        {
            get
            {
                return _rotation;
            }
        }
    }
}
