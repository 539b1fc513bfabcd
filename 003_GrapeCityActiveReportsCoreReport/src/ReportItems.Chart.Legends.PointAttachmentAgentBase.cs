/*
 * Defines the point-based side of annotation attachment. PointAttachmentInfo carries an anchor
 * point plus alignment and offset directions, and PointAttachmentAgentBase gives subclasses the
 * "PLOT-ANNO" type, an accept-all filter and an empty attach hook, leaving only
 * pointAttachmentInfo to implement. FixedPointAgent fills that in with a constant point and the
 * default horizontal and vertical axes.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// All fields stay settable after construction; ChartPointAgent overwrites them, keeping the
    /// offset directions on the axes while xDir and yDir may be reversed.
    /// </summary>
    internal class PointAttachmentInfo
    {
        private IPoint _point;
        private Vector2D2 _xDir;
        private Vector2D2 _yDir;
        private Vector2D2 _xOffsetDir;
        private Vector2D2 _yOffsetDir;

        public IPoint point
        {
            get {
                return _point;
            }

            set {
                _point = value;
            }
        }


        public Vector2D2 xDir {
            get {
                return _xDir;
            }

            set {
                _xDir = value;
            }
        }


        public Vector2D2 yDir {
            get {
                return _yDir;
            }

            set {
                _yDir = value;
            }
        }


        public Vector2D2 xOffsetDir {
            get {
                return _xOffsetDir;
            }

            set {
                _xOffsetDir = value;
            }
        }


        public Vector2D2 yOffsetDir {
            get {
                return _yOffsetDir;
            }

            set {
                _yOffsetDir = value;
            }
        }


        public PointAttachmentInfo( IPoint pt, Vector2D2 xAlign, Vector2D2 yAlign, Vector2D2 xOffset, Vector2D2 yOffset )
        {
            point = pt;
            xDir = xAlign;
            yDir = yAlign;
            xOffsetDir = xOffset;
            yOffsetDir = yOffset;
        }
    }

    internal abstract class PointAttachmentAgentBase : AttachmentAgent
    {
        public abstract PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery series);

        public override string _type()
        {
            return "PLOT-ANNO";
        }

        /// <summary>
        /// Accepts every series; subclasses override this to restrict which series the agent
        /// serves.
        /// </summary>
        public override bool _filter(IInterfaceQuery series)
        {
            return true;
        }

        public override void _onAttached(IOverlayView2 item)
        {

        }

        protected PointAttachmentAgentBase( ) : base( ) {}
    }

    internal class FixedPointAgent : PointAttachmentAgentBase
    {
        private readonly IPoint _point;

        public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery series)
        {
            return _point != null ? new PointAttachmentInfo(_point, Vector2D2.horizon(), Vector2D2.vertical(), Vector2D2.horizon(), Vector2D2.vertical()) : null;
        }

        /// <summary>
        /// Stores point.clone() rather than the caller's object; a null point makes
        /// pointAttachmentInfo return null for every series.
        /// </summary>
        public FixedPointAgent(IPoint point) :
            base()
        {
            _point = point != null ? point.clone() : null;
        }
    }
}
