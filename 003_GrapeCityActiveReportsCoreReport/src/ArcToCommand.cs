namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Represents an arc path command that ends at a target point.
    /// </summary>
    internal class ArcToCommand : PathCommandBase, IArcToCommand, IEllipticalCommand, IPathCommand, ICloneable<IPathCommand>, IValueEquatable<IPathCommand>
    {
        /// <summary>
        /// The flags are ints and are not clamped to 0 or 1. Any other value is kept and compared
        /// as is.
        /// </summary>
        private readonly int _largeArcFlag;
        private readonly int _sweepFlag;
        private readonly double _x;
        private readonly double _y;

        /// <summary>
        /// Initializes a new arc-to command.
        /// </summary>
        /// <param name="radiusX">The radius of the arc on the X axis.</param>
        /// <param name="radiusY">The radius of the arc on the Y axis.</param>
        /// <param name="rotation">angle.</param>
        /// <param name="largeArcFlag">0, small arc; 1, large arc.</param>
        /// <param name="sweepFlag">0, positive angle; 1, negative angle.</param>
        /// <param name="x">The X coordinate of the target point.</param>
        /// <param name="y">The Y coordinate of the target point.</param>
        public ArcToCommand(double radiusX, double radiusY, double rotation, int largeArcFlag, int sweepFlag, double x, double y)
            : base(radiusX, radiusY, rotation)
        {
            _largeArcFlag = largeArcFlag;
            _sweepFlag = sweepFlag;
            _x = x;
            _y = y;
        }

        /// <summary>
        /// 0, small arc; 1, large arc.
        /// </summary>
        public int largeArcFlag
        {
            get
            {
                return _largeArcFlag;
            }
        }

        /// <summary>
        /// 0, indicates positive angle. 1, indicates a negative angle.
        /// </summary>
        public int sweepFlag
        {
            get
            {
                return _sweepFlag;
            }
        }

        /// <summary>
        /// The X coordinate of the target point.
        /// </summary>
        public double X
        {
            get
            {
                return _x;
            }
        }

        /// <summary>
        /// The Y coordinate of the target point.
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
        public override IPathCommand clone()
        {
            // The constructor order is radii, rotation, flags, then the target point. Mixing up
            // the two int flags would compile but give a copy that fails equalsWith.
            return new ArcToCommand(RadiusX, RadiusY, rotation, largeArcFlag, sweepFlag, X, Y);
        }

        /// <summary>
        /// Indicate whether the supplied command is equal to current object.
        /// </summary>
        /// <param name="other">other instance of command to be compared</param>
        /// <returns>true implies they are the same.</returns>
        public override bool equalsWith(IPathCommand other)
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
            // The runtime type must be ArcToCommand or derive from it. An EllipticalArcCommand
            // never matches, even with equal radii and rotation.
            ArcToCommand arc = other as ArcToCommand;
            if (arc == null)
            {
                return false;
            }
            // All seven stored values must match exactly with ==. There is no tolerance, so
            // rounding noise makes two commands unequal.
            return RadiusX == arc.RadiusX
                && RadiusY == arc.RadiusY
                && rotation == arc.rotation
                && largeArcFlag == arc.largeArcFlag
                && sweepFlag == arc.sweepFlag
                && X == arc.X
                && Y == arc.Y;
        }
    }
}
