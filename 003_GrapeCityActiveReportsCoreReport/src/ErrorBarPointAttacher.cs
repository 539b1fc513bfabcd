/*
 * Works out where an error bar sits on a radial point when the plot's axes are not swapped, and
 * fits the error bar's plus and minus shapes to that spot. An anchor comes from a symbol's
 * rectangle centre or from a donut segment's edge. ApplyAttachment measures that anchor in polar
 * form around the horizontal axis, may move it to the join value, and sets the shapes.
 * AlternateErrorBarPointAttacher handles swapped plots and mirrors this flow. It differs in which
 * overlay kind turns the join into an angle, and in how the donut anchor is placed.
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
    class ErrorBarPointAttacher : PointAttachmentAgentBase
    {
        private readonly ICartesianPointView pointView;
        private readonly IErrorBarRangePointView rangeView;
        public ErrorBarPointAttacher(ICartesianPointView pointView, IErrorBarRangePointView rangeView)
        {
            this.pointView = pointView;
            this.rangeView = rangeView;
        }

        /// <summary>
        /// Applies only to unswapped plots whose horizontal axis is a radial layout; every other
        /// combination is left to other agents.
        /// </summary>
        public override bool _filter(IInterfaceQuery query)
        {
            // The plot is reached through the point's series and group views, not through the
            // error bar overlay.
            ICartesianPlotView plotView = pointView._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView();
            GrapeCity.DataVisualization.Options.AxisMode mode = plotView._getCartesianPlotDefinition()._getAxisMode();
            if (plotView._isSwapedAxes() == false)
            {
                return rangeView._getCartesianGroupView()._horizontalAxisView() is IRadialAxisLayout;
            }

            return false;
        }

        /// <summary>
        /// Starts from the anchor with unit horizontal and vertical directions. ApplyAttachment may
        /// then replace the point, flip the directions and set the shapes before the info is
        /// returned.
        /// </summary>
        public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery query)
        {
            PointAttachmentInfo info = new PointAttachmentInfo(GetAnchorCenter(), Vector2D2.horizon(), Vector2D2.vertical(), Vector2D2.horizon(), Vector2D2.vertical());
            ApplyAttachment(info);
            return info;
        }

        private void ApplyAttachment(PointAttachmentInfo info)
        {
            IShapeGeometry plus = default(IShapeGeometry), minus = default(IShapeGeometry);
            IRadialAxisLayout axis = default(IRadialAxisLayout);
            double angle = default(double), radius = default(double);
            plus = rangeView.GetPlusArc();
            minus = rangeView._minus();
            axis = rangeView._getCartesianGroupView()._horizontalAxisView() as IRadialAxisLayout;
            // The anchor is turned into polar form about the horizontal axis centre. An offset of
            // (6, 8) gives a radius of 10. The angle is whatever Vector2D2.angle reports against
            // the horizontal unit vector.
            angle = Vector2D2.angle(new Vector2D2(info.point.X - axis.CenterX, info.point.Y - axis.CenterY), Vector2D2.horizon());
            radius = MathHelper.sqrt(new double ? ((info.point.X - axis.CenterX) * (info.point.X - axis.CenterX) + (info.point.Y - axis.CenterY) * (info.point.Y - axis.CenterY)));
            // The anchor is moved only when the overlay's calculator asks to replace the join.
            if (rangeView._errorBarOverlayView()._calculator()._replaceJoin())
            {
                // Y-related: the join value is mapped through the Y axis scale and used directly
                // as the angle. The point is rebuilt at the measured radius around the Y axis
                // centre. .Value throws InvalidOperationException if the scale returns null.
                if (rangeView._errorBarOverlayView()._isYRelated())
                {
                    double ? joinValue = default(double?);
                    IRadialAxisLayout yAxis = default(IRadialAxisLayout);
                    yAxis = rangeView._getCartesianGroupView()._yAxisView() as IRadialAxisLayout;
                    joinValue = yAxis._scaleModel._value(rangeView._varibility().JoinValue);
                    angle = joinValue.Value;
                    info.point = new Point2D(MathHelper.cos(angle) * radius + yAxis.CenterX, MathHelper.sin(angle) * radius + yAxis.CenterY);
                }
                else
                {
                    // Not Y-related: the join value is mapped through the horizontal axis scale
                    // and becomes the radius at the measured angle. The radius passed to the
                    // shapes below is still the anchor's own radius.
                    double ? joinValue = default(double?);
                    double joinRadius = default(double);
                    joinValue = axis._scaleModel._value(rangeView._varibility().JoinValue);
                    joinRadius = joinValue.Value;
                    info.point = new Point2D(MathHelper.cos(angle) * joinRadius + axis.CenterX, MathHelper.sin(angle) * joinRadius + axis.CenterY);
                }
            }

            // With a single shape, only that shape is set. A radius-start shape gets both radius
            // and start angle, and an angle shape gets only the angle. If both shapes are null, or
            // the one shape is neither kind, the method returns without changing anything.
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
                    // Only angle shapes flip the directions when the horizontal scale is reversed.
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

            // Two shapes are set only when both are the same kind. A mixed pair leaves both shapes
            // and the directions untouched.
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

        /// <summary>
        /// Symbol views use the centre of their rectangle. Anything else goes to GetDonutAnchor,
        /// which returns null unless the view is a donut bar.
        /// </summary>
        private IPoint GetAnchorCenter()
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
            double angle = default(double);
            if (view is IDonutBarPointView)
            {
                IDonutBarPointView donut = view as IDonutBarPointView;
                // This reads the vertical axis, not the horizontal one. The segment's start angle
                // is used for a positive bar on a reversed axis, or for a non-positive bar on an
                // unreversed one. The other two cases use the far end of the sweep, start plus
                // sweep.
                if ((rangeView._getCartesianGroupView()._verticalAxisView() as IRadialAxisLayout)._scaleModel._getReversed() != !donut._isPositive())
                {
                    angle = donut._getStartAngle();
                }
                else
                {
                    angle = donut._getStartAngle() + donut._getSweep();
                }

                // The radius is midway through the band. For example, inner 20 and outer 40 give
                // 30, with no minimum applied.
                return donut._getPointCoordOnDonutShape(angle, (donut._getInnerRadius() + donut._getRadius()) / 2);
            }

            return null;
        }

        /// <summary>
        /// Pushes the attached overlay view onto the point view's _overlayItemViews list.
        /// </summary>
        public override void _onAttached(IOverlayView2 overlayView)
        {
            List<IOverlayView2> items = pointView._overlayItemViews();
            ArrayExtensions.Push(items, overlayView);
        }
    }
}
