/*
 * Places data labels on arc-shaped chart points and finds where a label box meets its connecting
 * line. DataLabelAttachment turns a point's start angle, sweep and radii, plus the label's x and y
 * axis placement, into an anchor point, axis vectors and a PointAttachmentInfo2. It also installs
 * a junction layouter on the junction view that depends on the label angle type.
 * SegmentJunctionFinder and BoxJunctionFinder later read the swapped flag, the position values and
 * the radial angle back from that info object to pick a point on the label box.
 * AxisPlacementHelper supplies the sign rules all of them share, and the cloners deep-copy label
 * and shape options.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Builds the attachment for one point's label from the point view, the label layout and the
    /// junction view given to the constructor.
    /// </summary>
    internal class DataLabelAttachment<T0> : PointAttachmentAgentBase where T0 : IPointView, IArcView
    {
        private readonly IChartPointView pointView;
        private readonly IDataLabelLayout labelLayout;
        private readonly IJunctionLayoutView junctionView;

        protected IChartPointView GetLabelView()
        {
            return pointView;
        }

        /// <summary>
        /// Accepts the query only when the stored point view is an IPointView, which is the same
        /// test pointAttachmentInfo uses before building anything.
        /// </summary>
        public override bool _filter(IInterfaceQuery a)
        {
            return GetLabelView() is IPointView;
        }

        /// <summary>
        /// Returns null for non-arc point views; otherwise passes the layout's x placement, y
        /// placement and angle type on to CreateAttachmentInfo.
        /// </summary>
        public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery a)
        {
            if (pointView is IPointView)
            {
                IPointView b = pointView as IPointView;
                return CreateAttachmentInfo(b, labelLayout.xPlacement, labelLayout.yPlacement, labelLayout.angle);
            }

            return null;
        }

        public DataLabelAttachment(IChartPointView a, IDataLabelLayout b, IJunctionLayoutView c)
        {
            pointView = a;
            labelLayout = b;
            junctionView = c;
        }

        /// <summary>
        /// Returns false for every plot view, so h in CreateAttachmentInfo is false and the
        /// non-swapped branches are the ones taken.
        /// </summary>
        private bool IsSwapped(IPlotViewBase a)
        {
            return false;
        }

        /// <summary>
        /// Returns null for an invisible point. Otherwise it fills in the swapped flag, the
        /// position values and, for InformationDensity, the radial angle that the junction finders
        /// read later.
        /// </summary>
        private PointAttachmentInfo CreateAttachmentInfo(IPointView a, GrapeCity.DataVisualization.Options.DataLabelAxisPlacement b, GrapeCity.DataVisualization.Options.DataLabelAxisPlacement c, GrapeCity.DataVisualization.Options.DataLabelAngleType d)
        {
            IPlotViewBase e = a._getPlotView();
            if (!(a._isVisible()))
            {
                return null;
            }

            // The default anchor sits at the slice's middle angle and middle radius, for example
            // start 0, sweep π/2, radius 100 and inner radius 40 give f = π/4 and g = 70.
            double f = a._getStartAngle() + a._getSweep() / 2.0;
            bool h = IsSwapped(e);
            double g = (a._getRadius() + a._getInnerRadius()) / 2.0;
            double i = AxisPlacementHelper.xAxisPositionValue(a, b);
            double j = AxisPlacementHelper.yAxisPositionValue(a, c);
            // A positive x position moves the anchor to the outer radius and a negative one to the
            // inner radius. When swapped, it moves the angle to the slice end or start instead.
            if (i != 0.0)
            {
                if (i > 0.0)
                {
                    if (h)
                        f = a._getStartAngle() + a._getSweep();
                    else
                        g = a._getRadius();
                }
                else
                {
                    if (h)
                        f = a._getStartAngle();
                    else
                        g = a._getInnerRadius();
                }
            }

            // A positive y position moves the angle to the slice end and a negative one to the
            // start, so y = 1 with start 0 and sweep π/2 gives f = π/2. When swapped, it moves the
            // radius instead.
            if (j != 0.0)
            {
                if (j > 0.0)
                {
                    if (h)
                        g = a._getRadius();
                    else
                        f = a._getStartAngle() + a._getSweep();
                }
                else
                {
                    if (h)
                        g = a._getInnerRadius();
                    else
                        f = a._getStartAngle();
                }
            }

            // A zero radius would put the anchor on the center, so a value from ChartDataLoader is
            // used in its place.
            if (g == 0.0)
            {
                g = ChartDataLoader.GetDoubleValue(70);
            }

            PointAttachmentInfo2 k = null;
            // The anchor is center + (cos f, sin f)·g, for example center (200,150), f = 0 and g =
            // 70 give (270,150).
            IPoint l = new Point2D(a._getCenter().X + MathHelper.cos(f) * g, a._getCenter().Y + MathHelper.sin(f) * g);
            // m is the radial unit vector and n is m rotated by +90°. Together they are the
            // point's x and y axes for the label, and they are exchanged when swapped.
            Vector2D2 m = new Vector2D2(MathHelper.cos(f), MathHelper.sin(f));
            Vector2D2 n = new Vector2D2(MathHelper.cos(f + MathHelper.PI / 2.0), MathHelper.sin(f + MathHelper.PI / 2.0));
            if (h)
            {
                Vector2D2 swap = n;
                n = m;
                m = swap;
            }

            // A negative far direction flips the matching axis, so positive position values keep
            // pointing away from the axis.
            if (AxisPlacementHelper.xAxisFarDirection(a) < 0.0)
                m = m.reverse();
            if (AxisPlacementHelper.yAxisFarDirection(a) < 0.0)
                n = n.reverse();
            // With InformationDensity the label stays axis-aligned, and the radial angle is stored
            // for SegmentJunctionFinder to rebuild directions from.
            if (d == GrapeCity.DataVisualization.Options.DataLabelAngleType.InformationDensity)
            {
                junctionView._setJunctionLayouter(new SegmentJunctionFinder(labelLayout, junctionView));
                k = new PointAttachmentInfo2(l, Vector2D2.horizon(), Vector2D2.vertical(), m, n);
                k.radialAngle = f;
            }
            else
            {
                // Otherwise the label's own axes are the radial direction o and o rotated by -90°,
                // and JunctionPointCalculator takes over the junction layout.
                Vector2D2 o = new Vector2D2(MathHelper.cos(f), MathHelper.sin(f));
                Vector2D2 p = new Vector2D2(MathHelper.cos(f - MathHelper.PI / 2.0), MathHelper.sin(f - MathHelper.PI / 2.0));
                // s is the angle between the radial direction and the horizontal. The rotation q
                // gains -π/2 when IsEquivalent reports that the Radial test and h differ, which
                // for h false means every angle type other than Radial.
                double s = Vector2D2.angle(o, Vector2D2.horizon());
                double q = 0.0;
                if (AxisPlacementHelper.IsEquivalent(d == GrapeCity.DataVisualization.Options.DataLabelAngleType.Radial, h))
                    q += -MathHelper.PI / 2.0;
                // Adding π when cos(s + q) is negative makes the rotated direction point rightward
                // or straight up or down, so the text is never turned past vertical.
                if (MathHelper.cos(s + q) < 0.0)
                    q += MathHelper.PI;
                junctionView._setAngle(q);
                junctionView._setJunctionLayouter(new JunctionPointCalculator(labelLayout, junctionView));
                k = new PointAttachmentInfo2(l, o, p, m, n);
            }

            // The junction finders branch on these three values, so they must match what placed
            // the anchor.
            k.swapped = h;
            k.xposition = i;
            k.yposition = j;
            return k;
        }
    }

    /// <summary>
    /// Produces an independent copy of a data label option. The copy keeps the source's strict mode
    /// when the source implements IStrictModeOption and gets null otherwise.
    /// </summary>
    internal class DataLabelOptionCloner2 : ICloneFactory<ILabelBase>
    {
        public ILabelBase _cloneOf(ILabelBase a)
        {
            bool? b = !((object)a is IStrictModeOption) ? (bool?)null : ((IStrictModeOption)(object)a)._strictMode;
            System.Text.Json.JsonElement? e = null;
            PointLabelOptions2 c = new PointLabelOptions2(e, b);
            // Base options are set first, and CopyOptions then overwrites the layout-specific
            // fields.
            c._setOption(a.option());
            CopyOptions((IDataLabelLayout)(object)a, c);
            return c;
        }

        /// <summary>
        /// Shared label fields are copied by DataLabelOptionCloneMaker. The shape and the
        /// connecting line style are cloned through their own cloners when they are non-null, and
        /// the other fields are assigned directly.
        /// </summary>
        private void CopyOptions(IDataLabelLayout a, IDataLabelLayout b)
        {
            DataLabelOptionCloneMaker._dataLabelOptionCloneMaker.Copy(a, b);
            b.offset = a.offset;
            b.position = a.position;
            b.shape = a.shape == null ? null : ShapeOptionCloner._belrovanShapeOptionCloneMarker._cloneOf(a.shape);
            b.angle = a.angle;
            b.xPlacement = a.xPlacement;
            b.yPlacement = a.yPlacement;
            b.connectingLineType = a.connectingLineType;
            b.connectingLineStyle = a.connectingLineStyle == null ? null : StyleOptionCloner._styleOptionCloneMaker._cloneOf(a.connectingLineStyle);
        }

        public DataLabelOptionCloner2()
        {
        }

        /// <summary>
        /// The single shared instance.
        /// </summary>
        public static readonly DataLabelOptionCloner2 _belrovanDataLabelOptionCloneMarker = new DataLabelOptionCloner2();
    }

    internal class ShapeOptionCloner : ICloneFactory<ILabelShapeInfo>
    {
        /// <summary>
        /// Copies labelCenter and shapeScale element by element into new lists, so the clone never
        /// shares a list with its source. A null list stays null.
        /// </summary>
        public ILabelShapeInfo _cloneOf(ILabelShapeInfo a)
        {
            bool? b = !((object)a is IStrictModeOption) ? (bool?)null : ((IStrictModeOption)(object)a)._strictMode;
            System.Text.Json.JsonElement? g = null;
            ShapeOptions2 c = new ShapeOptions2(g, b);
            c._setOption(a.option());
            c.content = a.content;
            System.Collections.Generic.List<double> d = null;
            if (a.labelCenter != null)
            {
                d = new System.Collections.Generic.List<double>();
                foreach (double i in a.labelCenter)
                {
                    ArrayExtensions.Push(d, new double[] { i });
                }
            }

            c.labelCenter = d;
            System.Collections.Generic.List<double> e = null;
            if (a.shapeScale != null)
            {
                e = new System.Collections.Generic.List<double>();
                foreach (double j in a.shapeScale)
                {
                    ArrayExtensions.Push(e, new double[] { j });
                }
            }

            c.shapeScale = e;
            return c;
        }

        public ShapeOptionCloner()
        {
        }

        /// <summary>
        /// The shared instance that DataLabelOptionCloner2.CopyOptions uses for label shapes.
        /// </summary>
        public static readonly ShapeOptionCloner _belrovanShapeOptionCloneMarker = new ShapeOptionCloner();
    }

    /// <summary>
    /// A point label whose image shape is chosen by name and whose connecting line is shown or
    /// hidden by the layout's line type and by hit testing.
    /// </summary>
    internal class ConnectingLineLabel : SeriesPointItem<IImageShapeView>, IPointItem, IChartElement2, ILabelView, IOverlappable, IShapeView, IView, IInterfaceQuery, IElementView, IChartBinding, IIdentifiable
    {
        private string shapeName;
        private IDataLabelLayout optionValue;

        public IDataLabelLayout option
        {
            get
            {
                return optionValue;
            }

            set
            {
                optionValue = value;
            }
        }

        public string shape
        {
            get
            {
                return shapeName;
            }

            // Assigning the same non-null name does nothing, while null always clears the image
            // shape. Any other name is resolved through the plot definition's image provider.
            set
            {
                if (value != null && value == shapeName)
                {
                    return;
                }

                shapeName = value;
                if (value == null)
                {
                    _getContent()._setImageShape(null);
                    return;
                }

                _getContent()._setImageShape(pointView._getPlotView()._getDefinition()._imageProvider.getImageInfo(value));
            }
        }

        /// <summary>
        /// The base item receives the connecting line style, and the full layout is kept for the
        /// line type check in _layoutLabel.
        /// </summary>
        public ConnectingLineLabel(IChartPointView a, IDataLabelLayout b) : base(a, b.connectingLineStyle)
        {
            option = b;
        }

        /// <summary>
        /// The base layout runs first, then a LeaderLine type turns off the connecting line it may
        /// have enabled.
        /// </summary>
        public override void _layoutLabel(IRenderSurface a, IRenderState b)
        {
            base._layoutLabel(a, b);
            if ((option.connectingLineType == GrapeCity.DataVisualization.Options.ConnectingLineType.LeaderLine))
                showConnectingLine = false;
        }

        /// <summary>
        /// The line is visible only when the base allows it and the connection point falls outside
        /// the point's own hit area, so a label drawn over its point gets no line.
        /// </summary>
        protected override bool IsConnectingLineVisible()
        {
            if (base.IsConnectingLineVisible())
            {
                IShapeBox a = _getMatrixTransformInfo() as IShapeBox;
                return AxisPlacementHelper.pointContains(pointView, a._getConnectionPoint()) == false;
            }

            return false;
        }
    }

    internal class AxisPlacementHelper
    {
        /// <summary>
        /// Center gives 0. Otherwise the result is -1 when "far direction is positive" and
        /// "placement is Outside" differ, and 1 when they agree, for example a positive direction
        /// with Outside gives 1 and with Inside gives -1.
        /// </summary>
        public static double yAxisPositionValue(IChartPointView a, GrapeCity.DataVisualization.Options.DataLabelAxisPlacement b)
        {
            if (b == GrapeCity.DataVisualization.Options.DataLabelAxisPlacement.Center)
                return 0;
            return IsEquivalent((yAxisFarDirection(a) > 0.0), (b == GrapeCity.DataVisualization.Options.DataLabelAxisPlacement.Outside)) ? -1 : 1;
        }

        /// <summary>
        /// Same rule as yAxisPositionValue, but using the x axis far direction.
        /// </summary>
        public static double xAxisPositionValue(IChartPointView a, GrapeCity.DataVisualization.Options.DataLabelAxisPlacement b)
        {
            if (b == GrapeCity.DataVisualization.Options.DataLabelAxisPlacement.Center)
                return 0;
            return IsEquivalent((xAxisFarDirection(a) > 0.0), (b == GrapeCity.DataVisualization.Options.DataLabelAxisPlacement.Outside)) ? -1 : 1;
        }

        /// <summary>
        /// For Cartesian points this asks the plot for the y axis direction at the displayed value.
        /// A range point uses the midpoint of value and previous, with a missing end taken as 0, so
        /// 10 and 4 give 7. Non-Cartesian points give 1.
        /// </summary>
        public static double yAxisFarDirection(IChartPointView a)
        {
            if (a is ICartesianPointView)
            {
                ICartesianPointView b = a as ICartesianPointView;
                ICartesianPlotView c = b._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView();
                IPreviousValue e = b._getDisplayValue();
                System.Nullable<double> d = null;
                if (e != null)
                {
                    if (b._isRangePointView())
                    {
                        double f = e.value.HasValue ? (double)e.value.Value : 0;
                        double g = e.previous.HasValue ? (double)e.previous.Value : 0;
                        d = (f + g) / 2;
                    }
                    else
                    {
                        d = e.value;
                    }
                }

                return c._yAxisDirection(d);
            }

            return 1;
        }

        /// <summary>
        /// A Cartesian point on a Cartesian plot gets the x axis direction at its x position, and a
        /// sunburst plot gets a value from ChartDataLoader. Every other case gives 1.
        /// </summary>
        public static double xAxisFarDirection(IChartPointView a)
        {
            IPlotViewBase b = a._getPlotView();
            if (b is ICartesianPlotView)
            {
                if ((a is ICartesianPointView))
                {
                    return (b as ICartesianPlotView)._xAxisDirection((a as ICartesianPointView)._getXPos());
                }
            }
            else if (b is IHierarchicalPlotView)
            {
                if (b is ISunburstPlotView)
                {
                    return ChartDataLoader.GetDoubleValue(26);
                }
            }

            return 1;
        }

        /// <summary>
        /// Returns a == !b, which is true exactly when the two flags differ, for example (true,
        /// false) gives true and (true, true) gives false.
        /// </summary>
        public static bool IsEquivalent(bool a, bool b)
        {
            return a == (b == false);
        }

        /// <summary>
        /// Hit-tests the point with zero tolerance and treats any non-null hit as contained.
        /// </summary>
        public static bool pointContains(IChartPointView a, IPoint b)
        {
            return a._hitTest(b, 0, null) != null;
        }
    }

    /// <summary>
    /// Picks the junction from the label box's center, edges or corners according to the position
    /// values stored in a PointAttachmentInfo2, then maps it through the matrix.
    /// </summary>
    internal class BoxJunctionFinder : JunctionLayouter
    {
        private readonly IJunctionLayoutView junctionView;

        public BoxJunctionFinder(IDataLabelLayout a, IJunctionLayoutView b)
        {
            junctionView = b;
        }

        public IPoint _getJunction(IMatrix a, PointAttachmentInfo b)
        {
            bool c = false;
            double d = 0.0, e = 0.0;
            if (b is PointAttachmentInfo2)
            {
                c = (b as PointAttachmentInfo2).swapped;
                d = (b as PointAttachmentInfo2).xposition;
                e = (b as PointAttachmentInfo2).yposition;
            }

            IRectangle f = junctionView.GetBox();
            // h is true for every position other than Near, and it reverses which edge each sign
            // selects.
            bool h = junctionView._position(default(GrapeCity.DataVisualization.Options.BELROVANPosition?)) != GrapeCity.DataVisualization.Options.BELROVANPosition.Near;
            IPoint g = f.center;
            // With both positions zero the junction is the box center.
            if (d == 0.0)
            {
                if (e == 0.0)
                {
                    return PointTransforms._transformPoint(a, g, null);
                }

                // Only y is set, for example e = 1 with h false gives the top edge when not
                // swapped and the right edge when swapped.
                if (c)
                    g.X = AxisPlacementHelper.IsEquivalent((e > 0), h) ? f.right : f.Left;
                else
                    g.Y = AxisPlacementHelper.IsEquivalent((e > 0), h) ? f.Top : f.bottom;
            }
            else if (e == 0.0)
            {
                if (c)
                    g.Y = AxisPlacementHelper.IsEquivalent((d > 0), h) ? f.Top : f.bottom;
                else
                    g.X = AxisPlacementHelper.IsEquivalent((d > 0), h) ? f.right : f.Left;
            }
            else if (c)
            {
                if (!h)
                {
                    g.X = e > 0 ? f.right : f.Left;
                    g.Y = d > 0 ? f.Top : f.bottom;
                }
                else
                {
                    g.Y = d > 0 ? f.bottom : f.Top;
                }
            }
            else
            {
                if (!h)
                {
                    g.X = d > 0 ? f.right : f.Left;
                    g.Y = e > 0 ? f.Top : f.bottom;
                }
                else
                {
                    g.Y = e > 0 ? f.bottom : f.Top;
                }
            }

            return PointTransforms._transformPoint(a, g, null);
        }
    }

    /// <summary>
    /// Finds the junction by casting a ray from the box center in a direction built from the radial
    /// angle and the position values, then snapping to the nearest box point.
    /// </summary>
    internal class SegmentJunctionFinder : JunctionLayouter
    {
        private readonly IJunctionLayoutView junctionView;

        public SegmentJunctionFinder(IDataLabelLayout a, IJunctionLayoutView b)
        {
            junctionView = b;
        }

        public IPoint _getJunction(IMatrix a, PointAttachmentInfo b)
        {
            bool c = false;
            double d = 0.0, e = 0.0, f = 0.0;
            if (b is PointAttachmentInfo2)
            {
                c = ((PointAttachmentInfo2)b).swapped;
                d = ((PointAttachmentInfo2)b).radialAngle;
                e = ((PointAttachmentInfo2)b).xposition;
                f = ((PointAttachmentInfo2)b).yposition;
            }

            IRectangle g = junctionView.GetBox();
            // Both positions zero gives the box center, matching BoxJunctionFinder.
            if ((e == 0.0 && f == 0.0))
            {
                return PointTransforms._transformPoint(a, g.center, null);
            }

            // h is the tangential component and i the radial one, and a swapped attachment
            // exchanges them.
            var h = (c ? e : f);
            var i = (c ? f : e);
            var j = Vector2D2.vertical();
            // Only a radial offset points along the radial angle, reversed for a negative value.
            // Otherwise a tangential vector is used, and a radial part is added when i is nonzero,
            // so d = 0, i = 1 and h = 1 give (1,1).
            if ((h == 0.0))
            {
                j = new Vector2D2(MathHelper.cos(d), MathHelper.sin(d));
                if (i < 0)
                    j = j.reverse();
            }
            else
            {
                var q = new Vector2D2(MathHelper.cos(d + MathHelper.PI / 2.0), MathHelper.sin(d + MathHelper.PI / 2.0));
                if ((h < 0))
                    q = q.reverse();
                if (i == 0.0)
                {
                    j = q;
                }
                else
                {
                    var r = new Vector2D2(MathHelper.cos(d), MathHelper.sin(d));
                    if (i < 0)
                        r = r.reverse();
                    j = new Vector2D2(r.X + q.X, r.Y + q.Y);
                }
            }

            // For Near the direction is used as computed, and for any other position it is
            // reversed.
            var k = junctionView._position(default(GrapeCity.DataVisualization.Options.BELROVANPosition?)) == GrapeCity.DataVisualization.Options.BELROVANPosition.Near ? j : j.reverse();
            IPoint m = g.center;
            // n is the squared diagonal length, so a 30×40 box gives 2500. Scaling the direction
            // by it puts o far outside the box, which makes the segment from o to the center cross
            // the box outline.
            double n = g.width * g.width + g.height * g.height;
            k = k.scalar(n);
            IPoint o = new Point2D(m.X + k.X, m.Y + k.Y);
            System.Collections.Generic.List<IPoint> l = GetBoxPoints(g);
            IPoint p = null;
            // Consecutive box points, wrapping back to the first one, form the edges tested
            // against the segment. The first intersection ends the search and is then snapped to
            // the nearest box point.
            for (int t = 0; t < ChartDataLoader.GetIntValue(21); t += 1)
            {
                int u = (t + 1) % ChartDataLoader.GetIntValue(21);
                p = GeometryUtils.getSegmentsIntersection(ArrayExtensions.Get(l, t), ArrayExtensions.Get(l, u), o, m);
                if (p != null)
                    break;
            }

            return PointTransforms._transformPoint(a, GeometryUtils.nearestPoint(p, l), null);
        }

        /// <summary>
        /// The four corners come first, in order around the box, so that consecutive pairs trace
        /// the outline in the loop above. They are followed by extra edge points that serve as snap
        /// targets for nearestPoint.
        /// </summary>
        private System.Collections.Generic.List<IPoint> GetBoxPoints(IRectangle a)
        {
            return new System.Collections.Generic.List<IPoint>()
            {
                new Point2D(a.Left, a.Top), new Point2D(a.right, a.Top), new Point2D(a.right, a.bottom), new Point2D(a.Left, a.bottom), new Point2D(a.Left + a.width / 2.0, a.Top), new Point2D(a.Left, a.Top + a.height / 2.0), new Point2D(a.right, a.Top + a.height / 2.0), new Point2D(a.Left, a.bottom), new Point2D(a.Left + a.width / 2.0, a.bottom)
            };
        }
    }
}
