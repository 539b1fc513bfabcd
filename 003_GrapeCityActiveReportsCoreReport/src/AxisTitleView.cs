/*
 * Lays out and draws axis-related chart views and supplies label layouters for reference lines.
 * AxisTitleView places an axis title either centred at the bottom of its bounds or, for vertically
 * oriented axes treated as radial, beside the middle of the ring along the start angle; it then
 * rotates the text when rendering. RadialAxisView2 splits its sweep into one sector per category
 * tick and lays those sectors out again once layout completes. CartesianAxisView is an axis with
 * no line, no major ticks and no caption space. ReferenceLineLabelLayouts is a lazily created
 * plugin registry whose default injector picks a label layouter for each reference line.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
using AxisOrientation = GrapeCity.DataVisualization.Chart.Orientation;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Axis title whose _layout stores a text location and angle that RenderContent reads back, so
    /// layout has to run before rendering for the position and rotation to apply.
    /// </summary>
    internal class AxisTitleView : ChartTitleElement
    {
        public AxisTitleView(IAxisView chart) : base(chart)
        {
        }

        /// <summary>
        /// Uses the configured title padding when one is set. Otherwise it builds percent padding:
        /// left and right are always 0, while top and bottom get the definition's default title
        /// padding only for non-vertical axes and 0 for vertical ones.
        /// </summary>
        protected override void InitializePadding()
        {
            if (GetOwner()._getDefinition()._option.titleStyle.padding == null)
            {
                var horizontal = GetOwner()._getDefinition()._orientation != AxisOrientation.Vertical;
                SetPadding(new MarginOptions(null, null)
                {left = new LengthValue(null, null)
                    {type   = ValueOptionType.Percent, value = 0},
                    right   = new LengthValue(null, null)
                    {type   = ValueOptionType.Percent, value = 0},
                    top     = horizontal
                        ? new LengthValue(null, null)
                        {type   = ValueOptionType.Percent, value = GetOwner()._getDefinition()._getDefaultTitlePadding()}
                        : new LengthValue(null, null)
                        {type   = ValueOptionType.Percent, value = 0},
                    bottom  = horizontal
                        ? new LengthValue(null, null)
                        {type   = ValueOptionType.Percent, value = GetOwner()._getDefinition()._getDefaultTitlePadding()}
                        : new LengthValue(null, null)
                        {type   = ValueOptionType.Percent, value = 0},
                });
            }
            else
            {
                SetPadding(GetOwner()._getDefinition()._option.titleStyle.padding);
            }
        }

        /// <summary>
        /// Hides the title and skips layout when the bounds are empty, the owning axis is hidden,
        /// or the text has no measurement yet.
        /// </summary>
        public override void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            if (bounds.height <= 0 || bounds.width <= 0)
            {
                _visible = false;
                return;
            }

            if (GetOwner().position == AxisPosition.Hide)
            {
                _visible = false;
                return;
            }

            if (_textView()._getMeasureInfo() == null)
            {
                _visible = false;
                return;
            }

            // Any orientation other than Vertical counts as horizontal; vertical axes take the
            // radial branch below and cast their owner to IRadialAxisLayout.
            var horizontal = GetOwner()._getDefinition()._orientation != AxisOrientation.Vertical;
            // True only for the Left position; the (owner ? +1 : -1) factors below use it to
            // choose which side of the axis line the title sits on.
            var owner      = GetOwner().position == AxisPosition.Left;
            var boundsSize = _textView()._getMeasureInfo().Size;
            if (!horizontal)
            {
                var polarAxisView = (IRadialAxisLayout) GetOwner();
                double startAngle, axisLineWidth;
                var    originAngle = polarAxisView._getOriginAngle();
                startAngle   = polarAxisView._startAngle();
                // A set origin angle overrides the layout's start angle as the direction the title
                // follows.
                if (originAngle != null)
                {
                    originAngle = polarAxisView._getOriginAngle();
                    startAngle  = originAngle.Value;
                }

                axisLineWidth = polarAxisView._getAxisLineWidth();
                // Centre of the axis segment: the midpoint between the inner radius (stored as a
                // fraction of _radius) and the outer radius, pushed sideways by the axis line
                // width. For example, radius 100 and inner fraction 0.5 give (100 + 100*0.5) / 2 =
                // 75 from the centre.
                var axisCX = polarAxisView.CenterX +
                             Math.Cos(startAngle) * (polarAxisView._radius + polarAxisView._innerRadius 
                                                                           * polarAxisView._radius) / 2.0 +
                             (owner ? +1 : -1) * Math.Sin(startAngle) * axisLineWidth;
                var axisCY = polarAxisView.CenterY +
                             Math.Sin(startAngle) * (polarAxisView._radius + polarAxisView._innerRadius 
                                                                           * polarAxisView._radius) / 2.0 -
                             (owner ? +1 : -1) * Math.Cos(startAngle) * axisLineWidth;
                // Moves outward past the axis labels by the label height, perpendicular to the
                // angle; labelCX2 holds the Y coordinate.
                var labelCY  = polarAxisView._axisLabelHeight;
                var labelCX  = axisCX + (owner ? +1 : -1) * (Math.Sin(startAngle) * labelCY);
                var labelCX2 = axisCY - (owner ? +1 : -1) * (Math.Cos(startAngle) * labelCY);
                // Centre of the text: shifted half a text height further out and half a text width
                // back along the angle. Tracing angle 0 with owner false gives x = CenterX + 75 -
                // width/2 and y = CenterY + lineWidth + labelHeight + height/2.
                var textCX   = labelCX + (owner ? +1 : -1) * Math.Sin(startAngle) * boundsSize.height / 2.0 -
                               Math.Cos(startAngle) * boundsSize.width / 2.0;
                var textCY = labelCX2 - (owner ? +1 : -1) * Math.Cos(startAngle) * boundsSize.height / 2.0 -
                             Math.Sin(startAngle) * boundsSize.width / 2.0;
                // The laid-out rectangle is centred on the computed text centre and matches the
                // measured text size.
                base._layout(surface, new Rectangle(textCX - boundsSize.width / 2.0, textCY - boundsSize.height / 2.0,
                                        boundsSize.width, boundsSize.height), state);
                _setTextLocation(new Point2D(textCX, textCY));
                // The text angle is kept in degrees; RenderContent turns it back into radians when
                // it builds the rotation.
                _setTextAngle(MathHelpers._radianToDegree(startAngle));
                return;
            }

            // Non-radial titles are centred horizontally in the bounds, with their bottom edge on
            // the bounds' bottom.
            var left = bounds.Left + bounds.width / 2.0 - boundsSize.width / 2.0;
            var top  = bounds.bottom - boundsSize.height;

            base._layout(surface, new Rectangle(left, top, boundsSize.width, boundsSize.height), state);
        }

        /// <summary>
        /// Rotates the text around its stored location before drawing it, keeping it readable on
        /// the left half of the circle.
        /// </summary>
        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            var verticalAxis = GetOwner() as IRadialAxisLayout;
            var startAngle   = verticalAxis._startAngle();
            var originAngle  = verticalAxis._getOriginAngle();
            if (originAngle != null)
            {
                originAngle = verticalAxis._getOriginAngle();
                startAngle  = originAngle.Value;
            }

            // Only negative angles are shifted up by whole turns; this does not change the cosine
            // test below.
            while (startAngle < 0)
            {
                startAngle += MathHelpers.TwoPi;
            }

            var textLocation = _getTextLocation();
            var textAngle    = _getTextAngle();
            var rotate       = false;
            // A negative cosine means the angle points into the left half, roughly between 90 and
            // 270 degrees. For example, at 180 degrees the text is rotated by 180 - 90 = 90
            // degrees instead of 180, so it does not render upside down.
            if (Math.Cos(startAngle) < 0)
            {
                rotate = true;
            }

            // Stays null when there is no angle or location, or when an unrotated angle is 0.
            // Assigning null clears any transform left over from an earlier render.
            IMatrix fls = null;
            if (textAngle != null)
            {
                if (textLocation != null)
                {
                    if (rotate)
                    {
                        fls = PointTransforms._buildRotateMatrix(MathHelpers._degreeToRadian(textAngle.Value - 90), textLocation);
                    }
                    else
                    {
                        if (textAngle != 0)
                        {
                            fls = PointTransforms._buildRotateMatrix(MathHelpers._degreeToRadian(textAngle.Value), textLocation);
                        }
                    }
                }
            }

            _textView()._transform = fls;
            _textView()._render(surface, state);
        }
    }

    /// <summary>
    /// Radial axis that draws its category ticks as ring sectors and gets its own id suffix when it
    /// is hosted by a Cartesian coordinate system.
    /// </summary>
    internal class RadialAxisView2 : RadialAxis
    {
        public RadialAxisView2(ICoordinateSystemView coordinateSystem, IAxisDefinition definition) : base(coordinateSystem, definition)
        {
        }

        /// <summary>
        /// Inside a Cartesian system, the suffix is built from this axis's index among the vertical
        /// axis views, prefixed with character code 10 and serialized.
        /// </summary>
        protected override string GetIdSuffix()
        {
            if (Owner is ICartesianCoordinateSystem)
            {
                string indexArr = ObjectExtensions.toString(
                    ArrayExtensions.indexOf<IAxisView>(((ICartesianCoordinateSystem) Owner)._getVerticalAxisViews(), (IAxisView) this));
                return PolygonHelper.SerializeValue((char) 10 + indexArr);
            }

            return base.GetIdSuffix();
        }

        /// <summary>
        /// Hit shape for the axis band. Labels widen it to the larger label dimension. An Outside
        /// axis takes the band just beyond _radius. An Inside axis ends at the inner radius,
        /// clamped at 0; for example, radius 100, inner fraction 0.3 and width 40 give outer 30 and
        /// inner -10, which becomes 0.
        /// </summary>
        public override IShape _shape()
        {
            double width = ChartDataLoader.GetDoubleValue(1);
            if (_labels() != AxisPosition.Hide)
            {
                width = MathHelper.larger(labelBounds.width, labelBounds.height);
            }

            double innerRadius = _radius;
            double outerRadius = _radius + width;
            if (_position() == AxisPosition.Inside)
            {
                outerRadius = _innerRadius * _radius;
                innerRadius = outerRadius - width;
                if (innerRadius < 0)
                {
                    innerRadius = 0;
                }
            }

            var sweep = _sweep;
            return new SectorShape(new Point2D(CenterX, CenterY), outerRadius, innerRadius, _startAngle(), sweep);
        }

        /// <summary>
        /// Builds one sector view per tick that has a numeric value. Ticks whose value is null or
        /// NaN are skipped, so the result can hold fewer items than there are ticks.
        /// </summary>
        protected override List<IAxisTick> CreateCategoryValueViews(IDataTickScale scaleModel)
        {
            var                      success       = new List<IAxisTick>();
            var                      total_range = scaleModel.niceMax() - scaleModel.niceMin();
            // An empty or inverted nice range falls back to the tick count as the divisor. With no
            // ticks at all, the result is an empty list.
            if (total_range <= 0)
            {
                if (scaleModel._dataTicks().Count > 0)
                {
                    total_range = scaleModel._dataTicks().Count;
                }
                else
                {
                    return success;
                }
            }
            
            // Each tick gets an equal share of the sweep; for example, a sweep of 2π over a range
            // of 4 gives π/2 per tick.
            var                angleInterval = _sweep / total_range;
            var                radius    = _radius;
            var                innerRadius =  _innerRadius * _radius;
            foreach (var tick in scaleModel._dataTicks())
            {
                var value = scaleModel.value(tick);
                if (value == null || DoubleHelper.isNaN(value))
                {
                    continue;
                }

                var    v      = (double) value;
                // The scale value is used directly as the sector's centre angle, so the sector
                // starts half an interval before it.
                var    startAngle = v - angleInterval / 2.0;
                var    layout       = _itemValue(tick);
                IPlotViewBase[] plots = _getCoordinateSystemView()._getPlotViews();
                var chartArcs       = new List<IChartPointView>();
                // The visitor is created once for each tick and reused across every plot. It
                // collects the Cartesian point views whose X scale value is this tick into
                // chartArcs.
                IViewVisitor<IChartPointView, IEventState> to = null;
                if (plots != null && plots.Length > 0)
                {
                    foreach (var plotView in plots)
                    {
                        if (to == null)
                        {
                            to = new IViewVisitor<IChartPointView, IEventState>((d, toc) =>
                            {
                                if (d is ICartesianPointView)
                                {
                                    var pointView = d as ICartesianPointView;

                                    if (pointView._getCartesianSeriesView()._getCartesianGroupView()._getXScaleValue(pointView) == tick)
                                    {
                                        ArrayExtensions.Push(chartArcs, new[] {d});
                                    }
                                }
                            });
                        }

                        plotView._traversePointView<IEventState>(to, null);
                    }
                }

                // The sector spans from the inner radius (fraction times _radius) out to the full
                // radius.
                var area = new SectorShape(new Point2D(CenterX, CenterY),  radius, 
                                                       innerRadius, startAngle, angleInterval);
                var result   = new RadialElement(layout, this, chartArcs, area, v);
                result._setTick(tick);
                ArrayExtensions.Push(success, new IAxisTick[] {result});
            }

            return success;
        }

        /// <summary>
        /// Lays out the cached category views again. The sweep here is divided by the number of
        /// cached views rather than by the scale range; for example, 4 views over 2π give π/2 each.
        /// Nothing happens when the cache is null or empty.
        /// </summary>
        protected override void OnLayoutCompleted()
        {
            if (categoryValueCache == null || categoryValueCache.Count <= 0)
            {
                return;
            }

            var scaleModel = _scaleModel;
            var total = _sweep / categoryValueCache.Count;
            var radius    = _radius;
            var innerRadius =  _innerRadius * _radius;
            foreach (var box in categoryValueCache)
            {
                var value = scaleModel._value(box._getTick());
                if (value == null || DoubleHelper.isNaN(value))
                {
                    continue;
                }
    
                var v         = (double) value;
                var startAngle = v - total / 2.0;
                var sticker      = new SectorShape(new Point2D(CenterX, CenterY), radius, innerRadius,
                                                      startAngle, total);
                box._layout(sticker);
            }
        }
    }

    /// <summary>
    /// Title layout that adds nothing to TitleLayout; CartesianAxisView uses it as its title view.
    /// </summary>
    internal class GridView : TitleLayout
    {
        public GridView(IAxisLabelMeasure owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Cartesian axis with no major tick marks and no visible axis line, and its caption is
    /// measured as zero size so it reserves no space. Its grid lines are GridlineSegmentY objects.
    /// </summary>
    internal class CartesianAxisView : AxisBase<IAxisViewHost>
    {
        public CartesianAxisView(IAxisViewHost host, IAxisDefinition definition) : base(host, definition)
        {
        }

        protected override TickMark GetMajorTickMark()
        {
            return TickMark.None;
        }

        protected override bool IsAxisLineVisible()
        {
            return false;
        }

        /// <summary>
        /// Returns the configured title, or null when none is set.
        /// </summary>
        public override string _title()
        {
            var options = axisDefinition._option;
            if (options.title != null)
            {
                return options.title;
            }

            return null;
        }

        protected override IAxisTitleView CreateTitleView()
        {
            return new GridView(this);
        }

        protected override ISize MeasureAxisCaption(IRenderSurface surface, ISize size)
        {
            return new RegionSize(0, 0);
        }

        protected override IGridLineView CreateGridLine(double value, bool flag, IPoint start, IPoint end)
        {
            return new GridlineSegmentY(this, value, flag, start, end);
        }
    }

    /// <summary>
    /// CSS class names applied
    /// </summary>
    internal class ChartCssClasses
    {
        public const string _gridLineMajor   = "gcdv-gridline-major";
        public const string _gridLineMinor   = "gcdv-gridline-minor";
        public const string _connectingLine  = "gcdv-connecting-line";
        public const string _label           = "gcdv-label";
    }

    /// <summary>
    /// Plain holder for four edge values; nothing is validated, so negative or NaN values are
    /// stored as given.
    /// </summary>
    internal class Thickness : IEdgeBox
    {
        private double leftValue;
        private double topValue;
        private double rightValue;
        private double bottomValue;

        public double Left {
            get => leftValue;
            set => leftValue = value;
        }

        public double Top {
            get => topValue;
            set => topValue = value;
        }

        public double right {
            get => rightValue;
            set => rightValue = value;
        }

        public double bottom {
            get => bottomValue;
            set => bottomValue = value;
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            this.Left   = left;
            this.Top    = top;
            this.right  = right;
            this.bottom = bottom;
        }
    }

    internal class ReferenceLineLabelLayouts : PluginRegistryBase<IInjectable>
    {
        /// <summary>
        /// Shared registry, created on first request.
        /// </summary>
        private static ReferenceLineLabelLayouts instance;

        /// <summary>
        /// A synchronized static method locks on the type, so concurrent first calls still create
        /// only one registry. That registry holds the default injector under the same plugin type
        /// as _pluginType.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static ReferenceLineLabelLayouts defaultBuildInReferenceLineLabelLayoutInjectors()
        {
            if (instance == null)
            {
                instance = new ReferenceLineLabelLayouts(new List<IInjectable>() {ReferenceLineLabelInjector.defaultInReferenceLineLabelLayoutInjector}, "ReferenceLineLabelLayout");
            }

            return instance;
        }

        public const string _pluginType = "ReferenceLineLabelLayout";

        public ReferenceLineLabelLayouts(System.Collections.Generic.List<IInjectable> injectorInstances, string pluginType) : base(injectorInstances,
            pluginType)
        {
        }

        /// <summary>
        /// Plugins that do not implement IInjectable produce null.
        /// </summary>
        protected override IInjectable CreateItem(IPlugin i)
        {
            if (i is IInjectable)
            {
                return i as IInjectable;
            }

            return null;
        }

        /// <summary>
        /// Resolves the given plugin options against the registry and lets each resolved injector
        /// act on the reference line view in turn.
        /// </summary>
        public void injectReferenceLineLabelLayout(IReferenceLineView overlayView, List<IPluginConfig> options, PluginCollection context = null)
        {
            foreach (var definition in Resolve(options, context))
            {
                definition.item.inject(overlayView, options);
            }
        }
    }

    internal class ReferenceLineLabelInjector : IInjectable, IInterfaceQuery
    {
        public static readonly ReferenceLineLabelInjector defaultInReferenceLineLabelLayoutInjector = new ReferenceLineLabelInjector();

        /// <summary>
        /// Reference circles get a PointLabelLayout2. Y-axis lines on radial or polygonal plots get
        /// a ReferenceLineLabel. Every other line, including non-Y axes, gets a
        /// ReferenceLineLabelLayout.
        /// </summary>
        public void inject(IReferenceLineView overlayView, List<IPluginConfig> options)
        {
            var resPlot = overlayView;
            if (resPlot is IReferenceCircleView)
            {
                var res = overlayView as IReferenceCircleView;
                overlayView._injectLabelLayouter(new PointLabelLayout2(res));
                return;
            }

            var cfg  = overlayView._cartesianReferenceLineOverlayView()._referenceLineOverlayDefinition()._getReferenceLineOverlayOption();
            var mode = overlayView._cartesianReferenceLineOverlayView()._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
            switch (cfg.axis)
            {
                case AxisType.Y:
                    switch (mode)
                    {
                        case AxisMode.Radial:
                        case AxisMode.Polygonal:
                            overlayView._injectLabelLayouter(new ReferenceLineLabel(overlayView));
                            break;
                        default:
                            overlayView._injectLabelLayouter(new ReferenceLineLabelLayout(overlayView));
                            break;
                    }

                    break;
                default:
                    overlayView._injectLabelLayouter(new ReferenceLineLabelLayout(overlayView));
                    break;
            }
        }

        /// <summary>
        /// Answers only for the same name as the registry's plugin type; any other name yields
        /// null.
        /// </summary>
        public IInterfaceQuery queryInterface(string nameValue)
        {
            if (nameValue == "ReferenceLineLabelLayout")
            {
                return this;
            }

            return null;
        }
    }
}
