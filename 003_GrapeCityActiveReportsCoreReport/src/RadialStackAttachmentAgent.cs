/*
 * Works out where a data label attaches to a segment of a radial stacked series. The constructor
 * stores the series, the label layout and the junction view. _filter accepts only when the stored
 * series is a RadialStackCluster, and pointAttachmentInfo passes the layout's x and y placement
 * and its angle to GetAttachmentInfo. That method chooses an angle and a radius on the segment,
 * turns them into a point and builds direction vectors. It then gives the junction view an angle
 * and a junction layouter before returning the info. Both public methods ignore their argument.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RadialStackAttachmentAgent : PointAttachmentAgentBase
    {
        private readonly IStackedSeries stackedSeries;

        private readonly IDataLabelLayout labelLayout;

        private readonly IJunctionLayoutView junctionView;

        public override bool _filter(IInterfaceQuery a)
        {
            return stackedSeries is RadialStackCluster;
        }

        public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery a)
        {
            return GetAttachmentInfo(stackedSeries as IRadialStackedSeries, labelLayout.xPlacement, labelLayout.yPlacement, labelLayout.angle);
        }

        public RadialStackAttachmentAgent(IStackedSeries a, IDataLabelLayout b, IJunctionLayoutView c)
        {
            stackedSeries = a;
            labelLayout = b;
            junctionView = c;
        }

        /// <summary>
        /// Only a cartesian plot view can report swapped axes; any other view counts as unswapped.
        /// </summary>
        private bool IsSwappedAxes(IPlotViewBase a)
        {
            return a is ICartesianPlotView && ((ICartesianPlotView)a)._isSwapedAxes();
        }

        /// <summary>
        /// Returns null when the series is not visible or when no point exists for the chosen angle
        /// and radius.
        /// </summary>
        protected PointAttachmentInfo GetAttachmentInfo(IRadialStackedSeries a, DataLabelAxisPlacement b, DataLabelAxisPlacement c, DataLabelAngleType d)
        {
            var e = a._plotView();
            if (!a._visible())
            {
                return null;
            }
            // f is the angle and g the radius. They start from values derived from the segment's
            // start and sweep and from its outer and inner radius, and the placements below may
            // move either one to an edge.
            double f, g;
            f = a._startAngle() + a._sweep() / ChartDataLoader.GetDoubleValue(16);
            g = (a._radius() + a._innerRadius()) / ChartDataLoader.GetDoubleValue(16);
            var h = IsSwappedAxes(e);
            var i = AxisPositions.xAxisPositionValue(a, b);
            var j = AxisPositions.yAxisPositionValue(a, c);
            // An x position above the loader value moves to the far edge and one below it moves to
            // the near edge. That edge is the end or start angle when axes are swapped, and
            // otherwise the outer or inner radius. A position equal to the loader value leaves f
            // and g as they are.
            if (i > ChartDataLoader.GetDoubleValue(0))
            {
                if (h)
                {
                    f = a._startAngle() + a._sweep();
                }
                else
                {
                    g = a._radius();
                }
            }
            else if (i != ChartDataLoader.GetDoubleValue(0))
            {
                if (h)
                {
                    f = a._startAngle();
                }
                else
                {
                    g = a._innerRadius();
                }
            }
            // The y position works the same way with the roles exchanged: unswapped it moves the
            // angle, swapped it moves the radius. The x and y placements therefore never move the
            // same variable.
            if (j != ChartDataLoader.GetDoubleValue(0))
            {
                if (j > ChartDataLoader.GetDoubleValue(0)) {
                    if (h)
                    {
                        g = a._radius();
                    }
                    else
                    {
                        f = a._startAngle() + a._sweep();
                    }
                }
                else
                {
                    if (h)
                    {
                        g = a._innerRadius();
                    }
                    else
                    {
                        f = a._startAngle();
                    }
                }
            }
            PointAttachmentInfo2 k = null;
            var l = a._getPointCoordOnStackRadialBarCluster(f, g);
            if (l == null)
            {
                return null;
            }
            // m follows the angle and n the angle offset by a fraction of PI. With swapped axes
            // the two are exchanged, and each is reversed when its axis far direction is below the
            // loader value.
            var m = new Vector2D2(MathHelper.cos(f), MathHelper.sin(f));
            var n = new Vector2D2(MathHelper.cos(f + MathHelper.PI / ChartDataLoader.GetDoubleValue(16)), MathHelper.sin(f + MathHelper.PI / ChartDataLoader.GetDoubleValue(16)));
            if (h)
            {
                var o = n;
                n = m;
                m = o;
            }
            if (AxisPositions.xAxisFarDirection(a) < ChartDataLoader.GetDoubleValue(0))
            {
                m = m.reverse();
            }
            if (AxisPositions.yAxisFarDirection(a) < ChartDataLoader.GetDoubleValue(0))
            {
                n = n.reverse();
            }
            // For this angle type the label keeps horizontal and vertical orientation and is laid
            // out by a SegmentJunctionFinder, and the angle f is recorded on the info.
            if (d == (DataLabelAngleType)ChartDataLoader.GetIntValue(3))
            {
                junctionView._setJunctionLayouter(new SegmentJunctionFinder(labelLayout, junctionView));
                k = new PointAttachmentInfo2(l, Vector2D2.horizon(), Vector2D2.vertical(), m, n);
                k.radialAngle = f;
            }
            else
            {
                var p = new Vector2D2(MathHelper.cos(f), MathHelper.sin(f));
                var q = new Vector2D2(MathHelper.cos(f - MathHelper.PI / ChartDataLoader.GetDoubleValue(16)), MathHelper.sin(f - MathHelper.PI / ChartDataLoader.GetDoubleValue(16)));
                // r is the angle of the radial direction from the horizon and s becomes the label
                // rotation. s is offset when the angle-type test and the axis swap agree under
                // IsEquivalent, and it is turned by PI when cos(r + s) is below the loader value.
                var r = Vector2D2.angle(p, Vector2D2.horizon());
                double s = ChartDataLoader.GetDoubleValue(0);
                if (AxisPlacementHelper.IsEquivalent(d == (DataLabelAngleType)ChartDataLoader.GetIntValue(0), h))
                {
                    s += -MathHelper.PI / ChartDataLoader.GetDoubleValue(16);
                }
                if(MathHelper.cos(r + s) < ChartDataLoader.GetDoubleValue(0)) {
                    s += MathHelper.PI;
                }
                junctionView._setAngle(s);
                junctionView._setJunctionLayouter(new JunctionPointCalculator(labelLayout, junctionView));
                k = new PointAttachmentInfo2(l, p, q, m, n);
                
            }
            // The swap flag and the raw x and y positions are stored for both angle types.
            k.swapped = h;
            k.xposition = i;
            k.yposition = j;
            return k;
        }
    }
}
