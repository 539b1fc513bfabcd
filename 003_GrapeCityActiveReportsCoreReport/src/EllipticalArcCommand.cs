namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Represents an elliptical arc path command.
    /// </summary>
    internal class EllipticalArcCommand : PathCommandBase, IArcCommand, IEllipticalCommand, IPathCommand, ICloneable<IPathCommand>, IValueEquatable<IPathCommand>
    {
        /// <summary>
        /// These values are stored as passed. Nothing here normalises the angles, so a sweep of 360
        /// and a sweep of 0 stay distinct values.
        /// </summary>
        private readonly double _centerX;
        private readonly double _centerY;
        private readonly double _startAngle;
        private readonly double _sweepAngle;
        /// <summary>
        /// This is kept as an int flag rather than a bool. equalsWith compares it exactly, so 1 and
        /// 2 both mean counterclockwise but make two commands unequal.
        /// </summary>
        private readonly int _counterclockwise;

        /// <summary>
        /// Initializes a new elliptical arc command.
        /// </summary>
        /// <param name="radiusX">The radius of the arc on the X axis.</param>
        /// <param name="radiusY">The radius of the arc on the Y axis.</param>
        /// <param name="rotation">angle.</param>
        /// <param name="centerX">The center point position on the horizontal axis.</param>
        /// <param name="centerY">The center point position on the vertical axis.</param>
        /// <param name="startAngle">starting angle.</param>
        /// <param name="sweepAngle">sweep angle.</param>
        /// <param name="counterclockwise">nonzero if the arc is drawn counterclockwise.</param>
        public EllipticalArcCommand(double radiusX, double radiusY, double rotation, double centerX, double centerY, double startAngle, double sweepAngle, int counterclockwise)
            : base(radiusX, radiusY, rotation)
        {
            _centerX = centerX;
            _centerY = centerY;
            _startAngle = startAngle;
            _sweepAngle = sweepAngle;
            _counterclockwise = counterclockwise;
        }

        /// <summary>
        /// The center point position on the horizontal axis.
        /// </summary>
        public double CenterX
        {
            get
            {
                return _centerX;
            }
        }

        /// <summary>
        /// The center point position on the vertical axis.
        /// </summary>
        public double CenterY
        {
            get
            {
                return _centerY;
            }
        }

        /// <summary>
        /// starting angle.
        /// </summary>
        public double startAngle
        {
            get
            {
                return _startAngle;
            }
        }

        /// <summary>
        /// sweep angle.
        /// </summary>
        public double sweepAngle
        {
            get
            {
                return _sweepAngle;
            }
        }

        /// <summary>
        /// nonzero indicates the arc is drawn counterclockwise.
        /// </summary>
        public int counterclockwise
        {
            get
            {
                return _counterclockwise;
            }
        }

        /// <summary>
        /// copy it to another path command object
        /// </summary>
        /// <returns>copy result</returns>
        public override IPathCommand clone()
        {
            // The arguments must follow the constructor's order. Swapping startAngle and
            // sweepAngle, for example, would still compile but would give a copy that fails
            // equalsWith.
            return new EllipticalArcCommand(RadiusX, RadiusY, rotation, CenterX, CenterY, startAngle, sweepAngle, counterclockwise);
        }

        /// <summary>
        /// indicate whether the supplied command is equal to current object.
        /// </summary>
        /// <param name="other">another command instance to be compared.</param>
        /// <returns>true if they are the same.</returns>
        public override bool equalsWith(IPathCommand other)
        {
            // A null argument is never equal. This check runs before the cast, so null never
            // reaches the field comparison.
            if (other == null)
            {
                return false;
            }
            // The reference check makes a command equal to itself even when a field is NaN,
            // because NaN == NaN is false in the field comparison below.
            if ((object)this == (object)other)
            {
                return true;
            }
            // The runtime type must be EllipticalArcCommand or derive from it. An ArcToCommand
            // with the same radii is never equal, even though it shares the base fields.
            EllipticalArcCommand arc = other as EllipticalArcCommand;
            if (arc == null)
            {
                return false;
            }
            // Doubles are compared exactly with ==, so 0.1 + 0.2 and 0.3 differ. Also -0.0 equals
            // 0.0. Any new field must be added here and in clone.
            return RadiusX == arc.RadiusX
                && RadiusY == arc.RadiusY
                && rotation == arc.rotation
                && CenterX == arc.CenterX
                && CenterY == arc.CenterY
                && startAngle == arc.startAngle
                && sweepAngle == arc.sweepAngle
                && counterclockwise == arc.counterclockwise;
        }
    }
}
