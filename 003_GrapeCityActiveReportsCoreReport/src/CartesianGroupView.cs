/*
 * Lays out and draws text labels for the points of a cartesian chart, placed above a shared
 * baseline at each point's horizontal-axis position. BuildVisualViews walks every series through a
 * GroupingContext visitor, which sorts points into SeriesGroup buckets by the group option of the
 * series' detail key, and within each bucket into SeriesEntry lists that share one x-dimension
 * value. Each point's label is then measured, and the labels are either stacked upward or set side
 * by side in a row at the entry's x position. RenderContent later walks the same series again to
 * draw every point. Both passes wrap their work in a render-surface transform that has the default
 * text style applied.
 */
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Composition;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Layout;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Shape;
using GrapeCity.DataVisualization.Typography;
using GrapeCity.DvEcmaScript.Internal;
using GrapeCity.Enterprise.Data.Evaluator;
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Plot view whose group views are CartesianCoordinateSystemView instances; it also serves as
    /// the ITextGroupView that point style providers query.
    /// </summary>
    internal class CartesianGroupView<T0> : CartesianPlotView2<T0, global::CartesianGroupView2, ICartesianSeriesView, ICartesianPointView>, ITextGroupView, ICartesianPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
    where T0: IPlotAreaView
    {
        /// <summary>
        /// Horizontal gap inserted between neighbouring labels when one entry's labels are laid out
        /// side by side; read once in the constructor.
        /// </summary>
        private readonly double labelSpacing;
        /// <summary>
        /// Starts as Rectangle.ReadOnlyRect and is replaced by the bounds passed to
        /// BuildVisualViews once a layout has run.
        /// </summary>
        private IRectangle backgroundRectangle;
        private IStyle2 defaultTextStyle;
        private double? xOffsetValue;
        private double? yOffsetValue;

        public CartesianGroupView(T0 a, ICartesianCoordinatePlot b, ICartesianPlotDataModel c) : base(a, b, c)
        {
            labelSpacing = ChartDataLoader.GetDoubleValue(31);
            backgroundRectangle = Rectangle.ReadOnlyRect;
        }

        protected override global::CartesianGroupView2 CreateGroupView(ICartesianGroupDataModel a, int b)
        {
            // Every group data model gets a CartesianCoordinateSystemView owned by this view; the
            // index argument is ignored.
            return new CartesianCoordinateSystemView(this, a);
        }

        public void _setBackgroundRectangle(IRectangle a)
        {
            backgroundRectangle = a;
        }

        public double? xOffset
        {
            get
            {
                return xOffsetValue;
            }

            set
            {
                xOffsetValue = value;
            }
        }

        public double? yOffset
        {
            get
            {
                return yOffsetValue;
            }

            set
            {
                yOffsetValue = value;
            }
        }

        public override bool _isSwapedAxes()
        {
            return ChartDataLoader.GetIntValue(0) != 0;
        }

        public override void _initAxis()
        {
            IAxisView a = _horizontalAxisView();
            if (a != null)
            {
               // The same loaded padding is used at both ends of the horizontal scale domain;
               // nothing is set when there is no horizontal axis view.
               a._scaleModel._setDomainPadding(new List<double> { ChartDataLoader.GetDoubleValue(29), ChartDataLoader.GetDoubleValue(29) });
            }
        }

        protected override void BuildVisualViews(IRenderSurface a, IRectangle b, IRenderState c)
        {
            // Label sizes are declared here and reassigned inside the placement loops below.
            ISize ag = default(ISize), aq = default(ISize);
            CartesianGroupView<T0>.GroupingContext d = new CartesianGroupView<T0>.GroupingContext();
            d.Owner = this;
            // The visual view list is resized before any point views are pushed, so views from an
            // earlier layout pass do not remain when the current pass pushes its own.
            ArrayExtensions.setLength<IView>(_visualViews, ChartDataLoader.GetDoubleValue(0));
            ICoordinateSystemView e = _getLayoutView()._coordinateSystemView(ChartOptionsProvider.coordinateSystemDefinition);
            if (e != null) 
            { 
                // Layout only happens when the coordinate system view is an axis host; otherwise
                // no transform is begun and no labels are placed.
                if ((e as IAxisViewHost) != null) 
                {
                    // This transform is paired with restoreTransform at the end of this block, so
                    // labels are measured with the default text style and that style does not leak
                    // out.
                    a.beginTransform();
                    StyleBuilder._clearTextStyle(a);
                    StyleBuilder._applyAllStyle(a, GetDefaultTextStyle());
                    IAxisView f = _horizontalAxisView();
                    d.Groups = new List<SeriesGroup>();
                    // Each group view passes every series to GroupPoints, which fills d.Groups;
                    // the visitor delegate is created once and reused.
                    foreach (global::CartesianGroupView2 ba in GetGroupViews()) 
                    {
                        if (d.PointTraverser == null) d.PointTraverser = new IViewVisitor<ICartesianSeriesView, IEventState>(d.GroupPoints);
                        ((ICartesianGroupView)ba)._traverseCartesianSeriesView<IEventState>(d.PointTraverser, null);
                    }

                    // g ends up as the tallest entry height across all groups and becomes the
                    // height of the label band.
                    double g = ChartDataLoader.GetDoubleValue(0);
                    foreach (SeriesGroup m in d.Groups) 
                    {
                        foreach (SeriesEntry o in m.Entries) 
                        {
                            double p = ChartDataLoader.GetDoubleValue(0);
                            foreach (CartesianPointView q in o.Encodings) 
                            {
                                // Each label is measured inside a square region whose side comes
                                // from the loader, and the resulting size is stored in o.Labels at
                                // the same index as the point in o.Encodings.
                                ISize r = q._measure(a, new RegionSize(ChartDataLoader.GetDoubleValue(39), ChartDataLoader.GetDoubleValue(39))).Size;
                                // For the group matching the loaded value, labels stack, so
                                // heights add up (10 and 14 give 24); for other groups they sit in
                                // a row, so only the tallest counts (14).
                                if ((int)(m.Group) == ChartDataLoader.GetIntValue(1)) 
                                {
                                    p += r.height;
                                }
                                else 
                                {
                                    p = MathHelper.larger(p, r.height);
                                }
                                ArrayExtensions.Push<ISize>(o.Labels, r);
                            }

                            g = MathHelper.larger(g, p);
                        }
                    }

                    // h is a copy of the bounds with height g, and its top is moved down by the
                    // spare height (h.height - g) divided by a loaded divisor.
                    IRectangle h = b.clone();
                    h.Top += (h.height - g) / ChartDataLoader.GetDoubleValue(16);
                    h.height = g;
                    // Default vertical offset for every label, taken from _getYOffset or from a
                    // loaded default when no offset is set.
                    double i = _getYOffset().HasValue ? ((double)(_getYOffset().Value)) : ChartDataLoader.GetDoubleValue(0);
                    foreach (SeriesGroup t in d.Groups) 
                    {
                        foreach (SeriesEntry u in t.Entries) 
                        {
                            // Entries without points are skipped, and an entry's x position comes
                            // from its first point only.
                            if (u.Encodings.Count > ChartDataLoader.GetIntValue(0)) 
                            {
                                CartesianPointView v = ArrayExtensions.Get<CartesianPointView>(u.Encodings, ChartDataLoader.GetIntValue(0));
                                ICartesianGroupView w = v._getCartesianSeriesView()._getCartesianGroupView();
                                double? x = f._scaleModel._value(w._getXScaleValue(v));
                                // Entries whose scaled x is null or NaN produce no label views.
                                if (x.HasValue) 
                                {
                                    if (!DoubleHelper.isNaN(x)) 
                                    {
                                        // Placement starts at the bottom edge of the label band,
                                        // at the axis x position.
                                        IPoint y = new Point2D(x.Value, h.bottom);
                                        if ((int)(t.Group) == ChartDataLoader.GetIntValue(1)) 
                                        {
                                            List<CartesianPointView> z = (u.Encodings);
                                            for (int ad = ChartDataLoader.GetIntValue(0); ad < z.Count; ad += ChartDataLoader.GetIntValue(1)) 
                                            {
                                                CartesianPointView ae = ArrayExtensions.Get<CartesianPointView>(z, ad);
                                                // A point's own yOffset overrides the shared offset
                                                // i.
                                                double af = ae.yOffset.HasValue ? ((double)(ae.yOffset.Value)) : i;
                                                ag = ArrayExtensions.Get<ISize>(u.Labels, ad);
                                                // Each label is shifted left by its width over the
                                                // loaded divisor and sits above the running y,
                                                // lifted further by the offset.
                                                ae._setRectangle(new Rectangle(y.X - ag.width / ChartDataLoader.GetDoubleValue(16), y.Y - ag.height - af, ag.width, ag.height));
                                                ae._layout(a, c);
                                                // Moving y up by the label height makes the next
                                                // label in the entry sit directly on top of this
                                                // one.
                                                y.Y -= ag.height;
                                                ArrayExtensions.Push<IView>(_visualViews, ae);
                                            }
                                        }
                                        else 
                                        {
                                            // ah is the total row width and ai is the tallest
                                            // label in the row.
                                            double ah = ChartDataLoader.GetDoubleValue(0);
                                            double ai = ChartDataLoader.GetDoubleValue(0);
                                            List<CartesianPointView> aj = (u.Encodings);
                                            for (int al = ChartDataLoader.GetIntValue(0); al < aj.Count; al += ChartDataLoader.GetIntValue(1)) 
                                            {
                                                ISize am = ArrayExtensions.Get<ISize>(u.Labels, al);
                                                ah += am.width;
                                                ai = MathHelper.larger(ai, am.height);
                                            }

                                            // A row of n labels has n - 1 gaps, so labels 20 and
                                            // 30 wide give a width of 50 + 1 × labelSpacing.
                                            ah += (u.Encodings.Count - ChartDataLoader.GetIntValue(1)) * labelSpacing;
                                            // The row's left edge is its total width divided by
                                            // the loaded divisor to the left of x.
                                            double ak = y.X - ah / ChartDataLoader.GetDoubleValue(16);
                                            for (int an = ChartDataLoader.GetIntValue(0); an < aj.Count; an += ChartDataLoader.GetIntValue(1)) 
                                            {
                                                CartesianPointView ao = ArrayExtensions.Get<CartesianPointView>(aj, an);
                                                double ap = ao.yOffset.HasValue ? ((double)(ao.yOffset.Value)) : i;
                                                aq = ArrayExtensions.Get<ISize>(u.Labels, an);
                                                // Shorter labels move down within the row height ai
                                                // by their height difference over the divisor, so
                                                // labels of different heights share an alignment.
                                                ao._setRectangle(new Rectangle(ak, y.Y - ai + (ai - aq.height) / ChartDataLoader.GetDoubleValue(16) - ap, aq.width, aq.height));
                                                ao._layout(a, c);
                                                ak += aq.width + labelSpacing;
                                                ArrayExtensions.Push<IView>(_visualViews, ao);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The view's own rectangle becomes the label band h, while the unmodified
                    // bounds are kept as the background rectangle.
                    __rect_(h);
                    _setBackgroundRectangle(b);
                    a.restoreTransform();
                }
            }
        }

        /// <summary>
        /// Draws each point by visiting every series of every group view, rather than by iterating
        /// _visualViews, under the same default text style used during layout.
        /// </summary>
        protected override void RenderContent(IRenderSurface a, IRenderState b)
        {
            CartesianGroupView<T0>.RenderContext c = new CartesianGroupView<T0>.RenderContext();
            c.Graphics = a;
            c.Options = b;
            c.Graphics.beginTransform();
            StyleBuilder._clearTextStyle(c.Graphics);
            StyleBuilder._applyAllStyle(c.Graphics, GetDefaultTextStyle());
            foreach (global::CartesianGroupView2 i in GetGroupViews()) 
            {
                if (c.PointTraverser == null) c.PointTraverser = new IViewVisitor<ICartesianSeriesView, IEventState>(c.RenderPoint);
                ((ICartesianGroupView)i)._traverseCartesianSeriesView<IEventState>(c.PointTraverser, null);
            }

            c.Graphics.restoreTransform();
        }

        /// <summary>
        /// The style is built on the first call and cached, so later calls return the same
        /// instance; it is applied right after the surface's text style is cleared.
        /// </summary>
        protected IStyle2 GetDefaultTextStyle()
        {
            IStyle2 a = default(IStyle2);
            if (defaultTextStyle == null) 
            {
                double? b;
                b = default(double?);
                a = StyleBuilder._buildStyle(b, null, b, null, b, null, default(bool?));
                a.fontSize = "";
                a.textFill = "";
                defaultTextStyle = a;
            }

            return defaultTextStyle;
        }

        /// <summary>
        /// Returns the smallest x distance between consecutive points across all groups and series,
        /// in traversal order; the first point is measured against the axis minimum instead.
        /// </summary>
        protected double GetMinimumXInterval()
        {
            double h = default(double);
            double? i = default(double?);
            double a = ChartDataLoader.GetDoubleValue(2);
            CartesianPointView b = null;
            foreach (global::CartesianGroupView2 c in GetGroupViews()) 
            {
                foreach (ICartesianSeriesView e in c._getCartesianSeriesViews()) 
                {
                    foreach (ICartesianPointView f in e._getCartesianPointViews()) 
                    {
                        CartesianPointView g = f as CartesianPointView;
                        // h is reset for each point, so a point that matches neither branch below
                        // contributes the loaded initial value.
                        h = ChartDataLoader.GetDoubleValue(2);
                        i = c._getXScaleValue(g);
                        double j = i.HasValue ? ((double)(i.Value)) : ChartDataLoader.GetDoubleValue(0);

                        // b is never reset between series, so only the very first point visited
                        // takes this branch. For example, x 5 with axis minimum 3 gives (5 - 3)
                        // times the loaded factor.
                        if (b == null) 
                        {
                            double k = _horizontalAxisView()._scaleModel._minimum.HasValue ? ((double)(_horizontalAxisView()._scaleModel._minimum.Value)) : ChartDataLoader.GetDoubleValue(0);
                            if (j > k) 
                            {
                                h = (j - k) * ChartDataLoader.GetDoubleValue(16);
                            }
                        }
                        else 
                        {
                            // Other points use the absolute distance to the previously visited
                            // point, which can belong to another series or group. Points at 4 then
                            // 7 give 3.
                            double? m = c._getXScaleValue(b);
                            double n = m.HasValue ? ((double)(m.Value)) : ChartDataLoader.GetDoubleValue(0);
                            h = MathHelper.abs(new double?(j - n));
                        }

                        // NaN distances are ignored, and a NaN running minimum is replaced by the
                        // first valid distance.
                        if (!DoubleHelper.isNaN(h)) 
                        {
                            if (DoubleHelper.isNaN(a) || a > h) 
                            {
                                a = h;
                            }
                        }

                        b = g;
                    }
                }
            }

            return a;
        }

        /// <summary>
        /// Exposes the group views as an array for ITextGroupView callers.
        /// </summary>
        public global::CartesianGroupView2[] _getTextCartesianGroupViews()
        {
            return ArrayExtensions.toArray<global::CartesianGroupView2>(GetGroupViews());
        }

        public IRectangle _getBackgroundRectangle()
        {
            return backgroundRectangle;
        }

        /// <summary>
        /// Visitor state for BuildVisualViews: Groups collects the buckets and Owner supplies the
        /// minimum x interval for new buckets.
        /// </summary>
        private sealed class GroupingContext
        {
            public CartesianGroupView<T0> Owner;
            public List<SeriesGroup> Groups;
            public IViewVisitor<ICartesianSeriesView, IEventState> PointTraverser;

            public GroupingContext()
            {
            }

            internal void GroupPoints(ICartesianSeriesView d, IEventState e)
            {
                SeriesGroup h = default(SeriesGroup);
                int i = default(int);
                SeriesEntry m = default(SeriesEntry);
                int n = default(int);
                CartesianGroupView<T0>.GroupKeyFilter f = new CartesianGroupView<T0>.GroupKeyFilter();
                IPointKeyProvider g = d._getCartesianSeriesDataModel()._detailValue();
                // The bucket key is the group option of the detail key's definition, or the loaded
                // default when the series has no detail value.
                f.TargetGroup = ((GrapeCity.DataVisualization.Options.Group)(((g != null) ? (((int)(g._definition()._group))) : (ChartDataLoader.GetIntValue(0)))));
                i = EnumHelpers._findIndex<SeriesGroup>(Groups, new Predicate<SeriesGroup>(f.MatchesGroup));
                // A bucket is created only the first time its group is seen, and each creation
                // recomputes the minimum x interval over all points.
                if (i == -1) 
                {
                    h = new SeriesGroup(Owner.GetMinimumXInterval(), f.TargetGroup, new List<SeriesEntry>());
                    ArrayExtensions.Push<SeriesGroup>(Groups, h);
                }
                else 
                {
                    h = ArrayExtensions.Get<SeriesGroup>(Groups, i);
                }

                foreach (ICartesianPointView w in d._getCartesianPointViews()) 
                {
                    CartesianGroupView<T0>.SeriesKeyFilter k = new CartesianGroupView<T0>.SeriesKeyFilter();
                    CartesianPointView l = w as CartesianPointView;
                    k.Key = l._getXDimensionValue();
                    // Points are merged into an existing entry only when their x-dimension value
                    // is the same object as the entry's key, so the entry keeps the order in which
                    // its points arrive.
                    n = EnumHelpers._findIndex<SeriesEntry>(h.Entries, new Predicate<SeriesEntry>(k.MatchesKey));
                    if (n == -1) 
                    {
                        m = new SeriesEntry(k.Key, new List<CartesianPointView> { l }, new System.Collections.Generic.List<ISize>());
                        ArrayExtensions.Push<SeriesEntry>(h.Entries, m);
                    }
                    else 
                    {
                        m = ArrayExtensions.Get<SeriesEntry>(h.Entries, n);
                        ArrayExtensions.Push<CartesianPointView>(m.Encodings, l);
                    }
                }
            }
        }

        /// <summary>
        /// Captures the group being looked up so the _findIndex predicate can compare bucket groups
        /// against it.
        /// </summary>
        private sealed class GroupKeyFilter
        {
            public GrapeCity.DataVisualization.Options.Group TargetGroup;

            public GroupKeyFilter()
            {
            }

            internal bool MatchesGroup(SeriesGroup b)
            {
                return b.Group == TargetGroup;
            }
        }

        private sealed class SeriesKeyFilter
        {
            public IDimensionValue Key;

            public SeriesKeyFilter()
            {
            }

            internal bool MatchesKey(SeriesEntry b)
            {
                // Reference comparison, so two distinct IDimensionValue objects with equal content
                // form separate entries.
                return (object)b.Definition == (object)Key;
            }
        }

        /// <summary>
        /// Carries the surface and render state into RenderPoint, which renders every point view of
        /// each visited series.
        /// </summary>
        private sealed class RenderContext
        {
            public IRenderSurface Graphics;
            public IRenderState Options;
            public IViewVisitor<ICartesianSeriesView, IEventState> PointTraverser;

            public RenderContext()
            {
            }

            internal void RenderPoint(ICartesianSeriesView d, IEventState e)
            {
                foreach (ICartesianPointView f in d._getCartesianPointViews()) 
                {
                    f._render(Graphics, Options);
                }
            }
        }
    }
}
