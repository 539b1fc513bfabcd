/*
 * Works out where an error bar sits on a radial point when the plot's axes are swapped, and fits
 * the error bar's shapes to that spot. pointAttachmentInfo first finds an anchor: the centre of a
 * symbol's rectangle, or a point on a donut segment. ApplyAttachment then measures that anchor in
 * polar form around the horizontal axis centre and may move it to the join value. It then hands
 * the angle and radius to the plus and minus shapes. Both fields are set once by the constructor
 * and are only read afterwards. _onAttached records the finished overlay on the point view.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports;
using GrapeCity.Enterprise.Data.Common;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Option;
using GrapeCity.DataVisualization.Physical;
using GrapeCity.DataVisualization.Drawing.Canvas;
using GrapeCity.DataVisualization.Chart.CommonModel;
using MESR = GrapeCity.DataVisualization.Chart.CommonModel.SerDeRules;
using System.Text.Json;
using FLSR = GrapeCity.DataVisualization.Chart.FxRule.SerDeRules;
using FE = GrapeCity.DataVisualization.Chart.FxRule.Expression;
using FT = GrapeCity.DataVisualization.Chart.FxRule.Transform;
using CSR = GrapeCity.DataVisualization.Chart.Canvas.SerDeRules;
using DP2 = GrapeCity.DataVisualization.Option.Drunk2;
using static GrapeCity.DataVisualization.Chart.CanvasTable;
using static GrapeCity.DataVisualization.Chart.Canvas.VisualClips;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using CO = GrapeCity.DataVisualization.Chart.CommonOption;
using PO = GrapeCity.DataVisualization.Physical.PhysicalOption;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Counterpart of ErrorBarPointAttacher for plots with swapped axes on radial layouts.
    /// Here the join for an X-related overlay becomes an angle, and for a Y-related overlay it
    /// becomes a radius.
    /// </summary>
    class AlternateErrorBarPointAttacher : PointAttachmentAgentBase
    {
        private readonly ICartesianPointView pointView;
        private readonly IErrorBarRangePointView rangeView;
        /// <summary>
        /// Returns true only when two things hold: the plot reached through the error bar overlay
        /// reports swapped axes, and the range view's horizontal axis is an IRadialAxisLayout.
        /// Every unswapped plot returns false, whatever its axis type. ErrorBarPointAttacher covers
        /// those plots.
        /// </summary>
        public override bool _filter(IInterfaceQuery query)
        {
            ICartesianPlotView plotView = rangeView._errorBarOverlayView()._getCartesianPlotView();
            GrapeCity.DataVisualization.Options.AxisMode mode = plotView._getCartesianPlotDefinition()._getAxisMode();
            if (plotView._isSwapedAxes())
            {
                return rangeView._getCartesianGroupView()._horizontalAxisView() is IRadialAxisLayout;
            }

            return false;
        }

        /// <summary>
        /// Starts with the anchor and the unit horizontal and vertical vectors as the directions,
        /// then lets ApplyAttachment change the point and directions in place before returning the
        /// info.
        /// </summary>
        public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery query)
        {
            PointAttachmentInfo info = new PointAttachmentInfo(GetAnchorCenter(), Vector2D2.horizon(), Vector2D2.vertical(), Vector2D2.horizon(), Vector2D2.vertical());
            ApplyAttachment(info);
            return info;
        }

        /// <summary>
        /// Reads the plus and minus shapes and the radial horizontal axis, then converts info.point
        /// to an angle and radius about the axis centre. The join value may move the point, and the
        /// shapes that match are then set. The cast to IRadialAxisLayout depends on _filter having
        /// passed.
        /// </summary>
        private void ApplyAttachment(PointAttachmentInfo info)
        {
            IShapeGeometry plus = default(IShapeGeometry), minus = default(IShapeGeometry);
            IRadialAxisLayout axis = default(IRadialAxisLayout);
            double angle = default(double), radius = default(double);
            plus = rangeView.GetPlusArc();
            minus = rangeView._minus();
            axis = rangeView._getCartesianGroupView()._horizontalAxisView() as IRadialAxisLayout;
            // The radius is the Euclidean distance from the axis centre. For example, an anchor at
            // (103, 104) with centre (100, 100) gives an offset of (3, 4) and a radius of 5. The
            // angle is the one that Vector2D2.angle reports between that offset and the horizontal
            // unit vector.
            angle = Vector2D2.angle(new Vector2D2(info.point.X - axis.CenterX, info.point.Y - axis.CenterY), Vector2D2.horizon());
            radius = MathHelper.sqrt(new double ? ((info.point.X - axis.CenterX) * (info.point.X - axis.CenterX) + (info.point.Y - axis.CenterY) * (info.point.Y - axis.CenterY)));
            // Only calculators that ask to replace the join move the point. Otherwise the anchor
            // is kept exactly as measured.
            if (rangeView._errorBarOverlayView()._calculator()._replaceJoin())
            {
                // Not Y-related: the join value is mapped through the X axis scale, and the result
                // is used directly as the new angle. The point is rebuilt at the measured radius
                // around the X axis centre. .Value throws InvalidOperationException if the scale
                // returns null.
                if (!rangeView._errorBarOverlayView()._isYRelated())
                {
                    double ? joinValue = default(double?);
                    IRadialAxisLayout xAxis = default(IRadialAxisLayout);
                    xAxis = rangeView._getCartesianGroupView()._xAxisView() as IRadialAxisLayout;
                    joinValue = xAxis._scaleModel._value(rangeView._varibility().JoinValue);
                    angle = joinValue.Value;
                    info.point = new Point2D(MathHelper.cos(angle) * radius + xAxis.CenterX, MathHelper.sin(angle) * radius + xAxis.CenterY);
                }
                else
                {
                    // Y-related: the join value is mapped through the horizontal axis scale and
                    // becomes a radius. The point keeps its measured angle. The local radius
                    // variable is not updated, so the shapes below still get the anchor's radius.
                    double ? joinValue = default(double?);
                    double joinRadius = default(double);
                    joinValue = axis._scaleModel._value(rangeView._varibility().JoinValue);
                    joinRadius = joinValue.Value;
                    info.point = new Point2D(MathHelper.cos(angle) * joinRadius + axis.CenterX, MathHelper.sin(angle) * joinRadius + axis.CenterY);
                }
            }

            // With only one shape present, only that shape is set. An IRadiusStartShape gets both
            // radius and start angle. An IAngleShape gets only the angle. If both shapes are null,
            // or the single shape is neither kind, nothing is set.
            if (minus == null)
            {
                if (plus is IRadiusStartShape)
                {
                    IRadiusStartShape shape = plus as IRadiusStartShape;
                    shape._setRadius(radius);
                    shape._setStart(angle);
                    return;
                }

                if (plus is IAngleShape)
                {
                    IAngleShape shape = plus as IAngleShape;
                    // A reversed scale on the horizontal axis flips both direction vectors. Only
                    // angle shapes do this; radius-start shapes never touch the directions.
                    if (axis._scaleModel._getReversed())
                    {
                        info.xDir = info.xDir.reverse();
                        info.yDir = info.yDir.reverse();
                    }

                    shape._setAngle(angle);
                }

                return;
            }

            if (plus == null)
            {
                if (minus is IRadiusStartShape)
                {
                    IRadiusStartShape shape = minus as IRadiusStartShape;
                    shape._setRadius(radius);
                    shape._setStart(angle);
                    return;
                }

                if (minus is IAngleShape)
                {
                    IAngleShape shape = minus as IAngleShape;
                    if (axis._scaleModel._getReversed())
                    {
                        info.xDir = info.xDir.reverse();
                        info.yDir = info.yDir.reverse();
                    }

                    shape._setAngle(angle);
                }

                return;
            }

            // When both shapes are present they must be the same kind to be set. A mix of one
            // IRadiusStartShape and one IAngleShape leaves both shapes and the directions
            // unchanged.
            if (plus is IRadiusStartShape && minus is IRadiusStartShape)
            {
                IRadiusStartShape plusShape = plus as IRadiusStartShape;
                IRadiusStartShape minusShape = minus as IRadiusStartShape;
                plusShape._setRadius(radius);
                plusShape._setStart(angle);
                minusShape._setRadius(radius);
                minusShape._setStart(angle);
                return;
            }

            if (plus is IAngleShape && minus is IAngleShape)
            {
                IAngleShape plusShape = plus as IAngleShape;
                IAngleShape minusShape = minus as IAngleShape;
                if (axis._scaleModel._getReversed())
                {
                    info.xDir = info.xDir.reverse();
                    info.yDir = info.yDir.reverse();
                }

                plusShape._setAngle(angle);
                minusShape._setAngle(angle);
            }
        }

        public AlternateErrorBarPointAttacher(ICartesianPointView pointView, IErrorBarRangePointView rangeView)
        {
            this.pointView = pointView;
            this.rangeView = rangeView;
        }

        /// <summary>
        /// Symbol views take the centre of their rectangle. Every other view goes to
        /// GetDonutAnchor, which returns null for anything that is not a donut bar.
        /// </summary>
        protected IPoint GetAnchorCenter()
        {
            ICartesianPointView view = pointView;
            IPoint center = default(IPoint);
            if (view is ISymbolPointView)
            {
                center = GetSymbolCenter(view as ISymbolPointView);
                return center;
            }

            center = GetDonutAnchor(view);
            return center;
        }

        private IPoint GetSymbolCenter(ISymbolPointView view)
        {
            return view._getRectangle().center;
        }

        private IPoint GetDonutAnchor(ICartesianPointView view)
        {
            double angle = default(double), radius = default(double);
            if (view is IDonutBarPointView)
            {
                IDonutBarPointView donut = view as IDonutBarPointView;
                // The anchor angle is the middle of the segment's sweep. For example, a start of
                // 0.5 and a sweep of 1.0 give 1.0.
                angle = donut._getStartAngle() + donut._getSweep() / 2;
                // The inner radius is used for a positive bar on a reversed axis, or for a
                // non-positive bar on an unreversed one. The other two combinations use the outer
                // radius.
                if ((rangeView._getCartesianGroupView()._horizontalAxisView() as IRadialAxisLayout)._scaleModel._getReversed() != !donut._isPositive())
                {
                    radius = donut._getInnerRadius();
                }
                else
                {
                    radius = donut._getRadius();
                }

                // A radius under 16 is raised to 16. For example, an inner radius of 10 places the
                // anchor at radius 16.
                if (radius < 16)
                {
                    radius = 16;
                }

                return donut._getPointCoordOnDonutShape(angle, radius);
            }

            return null;
        }

        /// <summary>
        /// Pushes the attached overlay view onto the list that the point view returns from
        /// _overlayItemViews.
        /// </summary>
        public override void _onAttached(IOverlayView2 overlayView)
        {
            List<IOverlayView2> items = pointView._overlayItemViews();
            ArrayExtensions.Push(items, overlayView);
        }
    }
}
