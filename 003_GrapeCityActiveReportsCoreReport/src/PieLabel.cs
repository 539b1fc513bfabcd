using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // A data label of a pie or donut slice, as the pie label layouts place it: its default
    // (smart) position, the candidate positions tried when labels overlap, the checks the
    // position rules ask of it, and a backup of its position to undo a failed try.
    internal class PieLabel
    {
        private readonly IRadialLabelView _labelView;
        private readonly IDonutBarPointView _pointView;
        private TextPosition _labelPosition;
        private ISize _labelSize;
        private RotatedShape _rotatedRectangle;
        private RotatedShape _previousRotatedRectangle;
        private PieLabelPositionInfo _backup;

        public PieLabel(IRadialLabelView labelView)
        {
            _labelView = labelView;
            _pointView = labelView._getPointView() as IDonutBarPointView;
            linePoints = new List<IPoint>();
            cacheFailedPoints = new Dictionary<string, bool>();
        }

        public PieLabelGroup group { get; set; }

        // Set when the label could not be placed while its group was spread; it then takes no
        // part in later overlap checks.
        public bool skipProcess { get; set; }

        // Connection points (as "x" + "a" + "y") where positioning this label already failed.
        public Dictionary<string, bool> cacheFailedPoints { get; set; }

        public List<IPoint> linePoints { get; set; }

        // Where the connecting line leaves the slice.
        public IPoint _startPoint { get; private set; }

        // Where the connecting line reaches the label's polar position.
        public IPoint connectionPoint { get; set; }

        // Polar position of the connection point around the pie center.
        public double labelAngle { get; set; }

        public double offsetRadius { get; set; }

        public IRadialLabelView _dataLabelView() => _labelView;

        public TextPosition _getLabelPosition() => _labelPosition;

        public RotatedShape _getRotatedRectangle() => _rotatedRectangle;

        public void _setRotatedRectangle(RotatedShape shape) => _rotatedRectangle = shape;

        public RotatedShape _getPreviousRotatedRectangle() => _previousRotatedRectangle;

        public void _setPreviousRotatedRectangle(RotatedShape shape) => _previousRotatedRectangle = shape;

        public double startAngle() => _pointView._getStartAngle();

        public double endAngle() => _pointView._getStartAngle() + _pointView._getSweep();

        // The slice's mid angle.
        public double angle() => (_pointView._getStartAngle() + _pointView._getSweep() / 2) % MathHelpers.TwoPi;

        public double offset() => _labelView.__option.offset;

        public double connectingLineWidth() => _labelView.getConnectingLineWidth();

        // Labels outside the slice are joined to it by a connecting line; the others sit on it.
        public bool needConnectingLines() => _labelPosition == TextPosition.Outside;

        public PieLabel getNext(List<PieLabel> labels)
        {
            int index = labels.IndexOf(this);
            return index == -1 ? null : labels[(index + 1) % labels.Count];
        }

        public PieLabel getPrevious(List<PieLabel> labels)
        {
            int index = labels.IndexOf(this);
            return index == -1 ? null : labels[(index + labels.Count - 1) % labels.Count];
        }

        // Places the label at its position option on the slice's mid angle. An Auto label sits in
        // the middle of the slice unless it leaves the slice there or hits a label placed before
        // it (the list holds those and this label); then it goes outside.
        public void _setSmartLabelPosition(IRenderSurface surface, List<PieLabel> labels)
        {
            IRectangle area = _pointView._getPlotView()._getLayoutView()._dataLabelsRectangle();
            _labelSize = _labelView._measure(surface, area.Size).Size;
            var position = _labelView._position();
            _labelPosition = position == TextPosition.Auto ? TextPosition.Center : position;
            PlaceAtDefault();
            if (position == TextPosition.Auto && (!FitsInSlice() || intersectWith(_getCurrentLabelInformation(), labels)))
            {
                _labelPosition = TextPosition.Outside;
                PlaceAtDefault();
            }
        }

        private void PlaceAtDefault()
        {
            IPoint center = _pointView._getCenter();
            double radius = _pointView._getRadius();
            double innerRadius = _pointView._getInnerRadius();
            double mid = _pointView._getStartAngle() + _pointView._getSweep() / 2;
            labelAngle = mid;
            linePoints = new List<IPoint>();
            if (_labelPosition == TextPosition.Edge)
            {
                offsetRadius = radius - offset();
                _startPoint = _pointView._getPointCoordOnDonutShape(mid, radius);
                connectionPoint = _pointView._getPointCoordOnDonutShape(mid, offsetRadius);
                _rotatedRectangle = _labelView.getDefaultLabelRectangle(TextPosition.Edge, center, mid, offsetRadius, _labelSize);
            }
            else if (_labelPosition == TextPosition.Outside)
            {
                offsetRadius = radius + offset();
                _startPoint = _pointView._getPointCoordOnDonutShape(mid, radius);
                connectionPoint = _pointView._getPointCoordOnDonutShape(mid, offsetRadius);
                _rotatedRectangle = _labelView._getOutsideLabelRectangleByPoint(connectionPoint.clone(), center, _labelSize, false);
                linePoints = new List<IPoint>() { _startPoint, connectionPoint };
            }
            else
            {
                offsetRadius = innerRadius + (radius - innerRadius) / 2;
                _startPoint = _pointView._getPointCoordOnDonutShape(mid, offsetRadius);
                connectionPoint = _startPoint.clone();
                _rotatedRectangle = new RotatedShape(_startPoint.X, _startPoint.Y, _labelSize.width, _labelSize.height, _labelView._getRotateAngle());
            }
        }

        // Every corner of the label lies within the slice's angles and its ring.
        private bool FitsInSlice()
        {
            IPoint center = _pointView._getCenter();
            foreach (var corner in _rotatedRectangle.points)
            {
                double distance = ChartGeometry._lineSpace(corner, center);
                if (distance > _pointView._getRadius() || distance < _pointView._getInnerRadius()
                    || !ChartGeometry.__isFitAngle(ChartGeometry.__getAngleByPoints(corner, center), startAngle(), endAngle()))
                {
                    return false;
                }
            }
            return true;
        }

        // The next candidate polar position after the given one: a step along the arc in the
        // moving direction within the angle range around the slice's mid angle; past the range the
        // label moves one radius step outward and starts again at the range's near end, until its
        // point leaves the view. A pushed label only moves along its arc.
        public PolarPoint _getNextLocation(LabelLayoutOptions layoutOption, PolarPoint current, bool pushing, bool clockwise, IRectangle viewRect)
        {
            IPoint center = _pointView._getCenter();
            double half = layoutOption.angleRange / 2;
            double from = angle() - half;
            double to = angle() + half;
            double nextAngle = current.angle + (clockwise ? layoutOption.angleStep : -layoutOption.angleStep);
            double nextRadius = current.radius;
            if (layoutOption.angleStep <= 0 || !ChartGeometry.__isFitAngle(nextAngle, from, to))
            {
                if (pushing || layoutOption.radiusStep <= 0)
                {
                    return null;
                }
                nextRadius += layoutOption.radiusStep;
                nextAngle = clockwise ? from : to;
            }
            var point = new Point2D(center.X + MathHelper.cos(nextAngle) * nextRadius, center.Y + MathHelper.sin(nextAngle) * nextRadius);
            if (!pushing && nextRadius != current.radius && !viewRect.contains(point))
            {
                return null;
            }
            return new PolarPoint() { angle = nextAngle, radius = nextRadius, point = point };
        }

        // The label placed at a connection point: the connecting line runs from the slice to the
        // point, then a short horizontal line leads away from the pie to the label's near side.
        public PieLabelPositionInfo _getLabelPositionEx(IPoint point, double radius, double angle, IPoint pieCenter, IRectangle viewRect, LabelLayoutOptions layoutOption)
        {
            double unit = layoutOption.pointNormalizeUnit;
            IPoint connection = unit > 0 ? new Point2D(MathHelper.round(point.X / unit) * unit, MathHelper.round(point.Y / unit) * unit) : point.clone();
            bool right = connection.X >= pieCenter.X;
            IPoint end = new Point2D(connection.X + (right ? layoutOption.horizontalLineWidth : -layoutOption.horizontalLineWidth), connection.Y);
            double rotation = _labelView._getRotateAngle();
            RotatedShape shape = right ? RotatedShape._fromLeftConnectingPoint(end, _labelSize, rotation) : RotatedShape._fromRightConnectingPoint(end, _labelSize, rotation);
            var points = new List<IPoint>() { _startPoint, connection };
            if (layoutOption.horizontalLineWidth > 0)
            {
                points.Add(end);
            }
            return new PieLabelPositionInfo() { rotatedRectangle = shape, linePoints = points, connectionPoint = connection, radius = radius, angle = angle };
        }

        // Puts the middle label of a group straight out from its slice, at its current radius.
        public void _layoutMiddleItemPosition(IRectangle viewRect, IPoint pieCenter, LabelLayoutOptions layoutOption)
        {
            double mid = angle();
            IPoint point = new Point2D(pieCenter.X + MathHelper.cos(mid) * offsetRadius, pieCenter.Y + MathHelper.sin(mid) * offsetRadius);
            var info = _getLabelPositionEx(point, offsetRadius, mid, pieCenter, viewRect, layoutOption);
            _updateLabelInformation(info.rotatedRectangle, info.radius, info.angle, info.linePoints, info.connectionPoint);
        }

        public bool validate(List<IPositionValidator> rules, PieLayoutContext context)
        {
            foreach (var rule in rules)
            {
                if (!rule.isValidPosition(this, context))
                {
                    return false;
                }
            }
            return true;
        }

        public void _updateLabelInformation(RotatedShape rotatedRectangle, double radius, double angle, List<IPoint> points, IPoint connection)
        {
            _rotatedRectangle = rotatedRectangle;
            offsetRadius = radius;
            labelAngle = angle;
            linePoints = points;
            connectionPoint = connection;
        }

        public PieLabelPositionInfo _getCurrentLabelInformation()
        {
            return new PieLabelPositionInfo() { rotatedRectangle = _rotatedRectangle, linePoints = linePoints, connectionPoint = connectionPoint, radius = offsetRadius, angle = labelAngle };
        }

        public void _setLabelInfo(PieLabelPositionInfo info)
        {
            _updateLabelInformation(info.rotatedRectangle, info.radius, info.angle, info.linePoints, info.connectionPoint);
        }

        public void _backupLabelInformation()
        {
            _backup = _getCurrentLabelInformation();
        }

        // Keeps the current position, or goes back to the one backed up; either way the backup
        // is spent.
        public void _restoreLabelInfo(bool keep)
        {
            if (!keep && _backup != null)
            {
                _setLabelInfo(_backup);
            }
            _backup = null;
        }

        // Whether this label, its box or its connecting line, meets the given box or lines.
        public bool _intersectsWithRotatedRectangleAndLines(RotatedShape rectangle, List<IPoint> lines, double lineWidth)
        {
            return GeometryUtils._whetherIntersect(_rotatedRectangle, rectangle)
                || ChartGeometry._isRectangleShapeIntersectsWithLines(_rotatedRectangle, lines, lineWidth)
                || ChartGeometry._isRectangleShapeIntersectsWithLines(rectangle, linePoints, connectingLineWidth())
                || ChartGeometry.__isLinesIntersect(linePoints, connectingLineWidth(), lines, lineWidth);
        }

        // Whether this label at the given position meets any other label of the list.
        public bool intersectWith(PieLabelPositionInfo info, List<PieLabel> labels)
        {
            foreach (var other in labels)
            {
                if (other != this && other._intersectsWithRotatedRectangleAndLines(info.rotatedRectangle, info.linePoints, connectingLineWidth()))
                {
                    return true;
                }
            }
            return false;
        }

        public double _getAngleForCheckOrder(IPoint pieCenter)
        {
            return ChartGeometry.__getAngleByPoints(needConnectingLines() ? connectionPoint : _rotatedRectangle.center, pieCenter);
        }

        // The labels keep the order of their slices around the pie: at the given position this
        // label is on the same side of each other label as its slice is of theirs. A label at the
        // very angle of another is in order only when it comes after it in the moving direction.
        public bool _isInOrder(PieLabelPositionInfo info, List<PieLabel> labels, IPoint pieCenter, bool clockwise)
        {
            double positionAngle = ChartGeometry.__getAngleByPoints(needConnectingLines() ? info.connectionPoint : info.rotatedRectangle.center, pieCenter);
            foreach (var other in labels)
            {
                if (other == this)
                {
                    continue;
                }
                double side = MathHelper.sin(positionAngle - other._getAngleForCheckOrder(pieCenter));
                bool sliceAfter = MathHelper.sin(angle() - other.angle()) > 0;
                if (side == 0 ? sliceAfter != clockwise : (side > 0) != sliceAfter)
                {
                    return false;
                }
            }
            return true;
        }

        // Whether the label box comes into the pie. A label with a negative offset sits on its
        // slice by choice and never counts.
        public bool _isIntersectWithPiePieces(IPoint pieCenter, RotatedShape rectangle, double offset)
        {
            if (offset < 0)
            {
                return false;
            }
            // The pie center in the box's own frame, then its distance to the nearest point of the box.
            IPoint local = ChartGeometry.rotatePoint(pieCenter.X, pieCenter.Y, rectangle.center.X, rectangle.center.Y, -rectangle.angle);
            double dx = MathHelper.max(MathHelper.abs(local.X - rectangle.center.X) - rectangle.Size.width / 2, 0);
            double dy = MathHelper.max(MathHelper.abs(local.Y - rectangle.center.Y) - rectangle.Size.height / 2, 0);
            return MathHelper.sqrt(dx * dx + dy * dy) < _pointView._getRadius();
        }

        // Whether the label box reaches past the view.
        public bool _isIntersectWithViewRectangle(RotatedShape rectangle, IRectangle viewRect)
        {
            IRectangle bounds = rectangle.getBoundRectangle();
            return bounds.Left < viewRect.Left || bounds.right > viewRect.right || bounds.Top < viewRect.Top || bounds.bottom > viewRect.bottom;
        }
    }
}
