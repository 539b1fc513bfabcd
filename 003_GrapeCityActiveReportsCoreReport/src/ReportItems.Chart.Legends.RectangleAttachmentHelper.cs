/*
 * Defines the rectangle side of annotation attachment. AttachmentRectangle holds four corner
 * points, RectAttachmentInfo adds automatic x and y directions, and RectAttachmentAgentBase
 * supplies the "RECT-ANNO" type with an accept-all filter. OverlayRectAgent appends attached
 * overlays to a cartesian point view but produces no rectangle; RectangleAttachmentAgent extends
 * it to compute corners from the point's bounding box laid along the axis directions. Its filter
 * is the opposite of ChartPointAgent's, so a point with an Inside placement goes to the point
 * agent and any other placement comes here.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AttachmentRectangle
    {
        private IPoint _leftTop;
        private IPoint _rightTop;
        private IPoint _rightBottom;
        private IPoint _leftBottom;

        public IPoint leftTop
        {
            get {
                return _leftTop;
            }

            set {
                _leftTop = value;
            }
        }


        public IPoint rightTop {
            get {
                return _rightTop;
            }

            set {
                _rightTop = value;
            }
        }


        public IPoint rightBottom {
            get {
                return _rightBottom;
            }

            set {
                _rightBottom = value;
            }
        }


        public IPoint leftBottom {
            get {
                return _leftBottom;
            }

            set {
                _leftBottom = value;
            }
        }

        /// <summary>
        /// Corners start null and are filled by whoever builds the rectangle, such as
        /// ChartGeometryHelpers or an object initializer.
        /// </summary>
        public AttachmentRectangle()
        {
            leftTop = null;
            rightTop = null;
            leftBottom = null;
            rightBottom = null;
        }

    }

    internal class RectAttachmentInfo : AttachmentRectangle
    {
        private Vector2D2 _autoXDir;
        private Vector2D2 _autoYDir;

        public Vector2D2 AutoXDir
        {
            get {
                return _autoXDir;
            }

            set {
                _autoXDir = value;
            }
        }

        public Vector2D2 AutoYDir
        {
            get {
                return _autoYDir;
            }

            set {
                _autoYDir = value;
            }
        }

        public RectAttachmentInfo() { }
    }

    internal abstract class RectAttachmentAgentBase : AttachmentAgent
    {
        public abstract RectAttachmentInfo rectAttachmentInfo(IInterfaceQuery series);

        public override string _type()
        {
            return "RECT-ANNO";
        }

        public override bool _filter(IInterfaceQuery series)
        {
            return true;
        }

        public override void _onAttached(IOverlayView2 item)
        {

        }

        protected RectAttachmentAgentBase() : base() { }
    }

    internal class OverlayRectAgent : RectAttachmentAgentBase
    {
        protected readonly ICartesianPointView view;

        public OverlayRectAgent(ICartesianPointView pointView)
        {
            view = pointView;
        }

        /// <summary>
        /// Returns null for every series; this class only records attached overlays, and subclasses
        /// add the geometry.
        /// </summary>
        public override RectAttachmentInfo rectAttachmentInfo(IInterfaceQuery series)
        {
            return null;
        }

        public override void _onAttached(IOverlayView2 item)
        {
            ArrayExtensions.Push(view._overlayItemViews(), new[] { item });
        }
    }

    internal class RectangleAttachmentAgent : OverlayRectAgent
    {
        public RectangleAttachmentAgent(ISymbolPointView pointView) : base(pointView) { }

        public override RectAttachmentInfo rectAttachmentInfo(IInterfaceQuery series)
        {
            return _calcRectAttachment(view);
        }

        /// <summary>
        /// Returns null when the point has no bounding rectangle. A zero or negative width or
        /// height is replaced by a loaded constant so a flat point still gets an area, then the
        /// corners are laid along the axis directions and the point's automatic directions are
        /// added.
        /// </summary>
        private RectAttachmentInfo _calcRectAttachment(ICartesianPointView pointView)
        {
            AxisDirections directions = ChartGeometryHelpers._getXYDirection(pointView._getCartesianSeriesView()._getCartesianGroupView(), null);
            Vector2D2 xDir = directions.xDir;
            Vector2D2 yDir = directions.yDir;

            IRectangle rect = pointView._getBoundingRectangle();
            if (rect == null)
            {
                return null;
            }

            if (rect.width <= 0)
            {
                rect.width = ChartDataLoader.GetDoubleValue(97);
            }

            if (rect.height <= 0)
            {
                rect.height = ChartDataLoader.GetDoubleValue(97);
            }

            RectAttachmentInfo rectangle = ChartGeometryHelpers._getRotateRectangleFromRectAndDir(xDir, yDir, rect);
            // The directions variable is reused here: from this line it holds the point's
            // automatic directions, not the axis directions used for the corners.
            directions = ChartGeometryHelpers._PointAutoDirectionBuilder(pointView);
            rectangle.AutoXDir = directions.xDir;
            rectangle.AutoYDir = directions.yDir;

            return rectangle;
        }

        private bool _isAvailableToAttach(IAnnotationPlacement attchement)
        {
            return ( attchement != null && attchement.position == AnnotationPosition.Inside );
        }

        /// <summary>
        /// Serves a series only when its CARTESIAN_ANNO placement is missing or not Inside.
        /// </summary>
        public override bool _filter(IInterfaceQuery series)
        {
            IAnnotationPlacement attachement = _queryInterface(series, "CARTESIAN_ANNO") as IAnnotationPlacement;
            return !_isAvailableToAttach(attachement);
        }
    }
}
