/*
 * Anchors data labels to stacked bar clusters. Visible points of a stacked bar plot are grouped by
 * x value index into clusters, cartesian or radial depending on axis mode. Each cluster exposes
 * its combined rectangle, extreme points and value sum. PointAttachmentProvider2 takes a cartesian
 * cluster's rectangle and moves the anchor from its center toward edges chosen by the layout's
 * placements, trading x and y roles when axes are swapped. LabelTextProvider resolves label
 * formats, tokens and identifiers against one cluster, and LabelShapeOption pushes a named image
 * shape into its view.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Attachment agent for one stack cluster; the constructor installs a BoxJunctionFinder on the
    /// view, so the view's junction layout is replaced as soon as a provider is created.
    /// </summary>
    internal class PointAttachmentProvider2 : PointAttachmentAgentBase {
        private readonly IStackedSeries _series;
        private readonly IDataLabelLayout _layout;
        private readonly IJunctionLayoutView _view;
        /// <summary>
        /// Ignores its argument and accepts only CartesianStackCluster, so radial clusters are
        /// rejected by this filter.
        /// </summary>
        public override bool _filter(IInterfaceQuery a) {
            return this._series is CartesianStackCluster;
        }
        public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery a) {
            // Placements and angle are read from the layout on each call rather than captured at
            // construction, so later layout changes are honored.
            return CreateAttachment(this._series as IStackedSeriesBounds,this._layout.xPlacement,this._layout.yPlacement,this._layout.angle);
        }
        public PointAttachmentProvider2(IStackedSeries series,IDataLabelLayout layout,IJunctionLayoutView view) {
            this._layout=layout;
            this._series=series;
            this._view=view;
            // The finder receives the layout and view, so both fields must be assigned before this
            // line.
            this._view._setJunctionLayouter(new BoxJunctionFinder(this._layout,this._view));
        }
        /// <param name="xPlacement">X-axis: Left or right</param>
        /// <param name="yPlacement">Y-axis: Above or below(inside)</param>
        protected PointAttachmentInfo CreateAttachment(IStackedSeriesBounds series,DataLabelAxisPlacement xPlacement,DataLabelAxisPlacement yPlacement,DataLabelAngleType angle)
        {
            ICartesianPlotView plotView=series._plotView();
            IRectangle rect=series._rectangle();
            // A cluster with no visible points yields null, so no attachment is produced for it.
            if(!series._visible())return null;
            // The anchor starts at the rectangle center; each placement value that differs from
            // the loader's base value pushes one coordinate to an edge.
            IPoint anchor=rect.center;
            double xPosition=AxisPositions.xAxisPositionValue(series,xPlacement);
            bool swapped=plotView._isSwapedAxes();
            double yPosition=AxisPositions.yAxisPositionValue(series,yPlacement);
            // With swapped axes the x placement moves the anchor vertically (top or bottom)
            // instead of horizontally (right or left).
            if(xPosition!=ChartDataLoader.GetDoubleValue(0)) {
                if(xPosition>ChartDataLoader.GetDoubleValue(0)) {
                    if(swapped) { anchor.Y=rect.Top; }
                    else { anchor.X=rect.right; }
                }
                else {
                    if(swapped) { anchor.Y=rect.bottom; }
                    else { anchor.X=rect.Left; }
                }
            }
            // Mirrors the x case: the y placement moves the anchor to top or bottom, or to right
            // or left when axes are swapped.
            if(yPosition!=ChartDataLoader.GetDoubleValue(0)) {
                if(yPosition>ChartDataLoader.GetDoubleValue(0)) {
                    if(swapped) { anchor.X=rect.right; }
                    else { anchor.Y=rect.Top; }
                }
                else {
                    if(swapped) { anchor.X=rect.Left; }
                    else { anchor.Y=rect.bottom; }
                }
            }
            // The view angle is changed only when the angle type is not the excluded one and the
            // equivalence test against the swapped flag holds; otherwise this method leaves it
            // untouched.
            if((int)angle!=ChartDataLoader.GetIntValue(3)) {
                if(AxisPlacementHelper.IsEquivalent((int)angle==ChartDataLoader.GetIntValue(0),swapped)) {
                    this._view._setAngle(-MathHelper.PI/ChartDataLoader.GetDoubleValue(16));
                }
            }
            // Direction vectors start as horizontal and vertical, trade places when axes are
            // swapped, then each is reversed when its far direction is below the loader base
            // value.
            Vector2D2 xDirection=Vector2D2.horizon();
            Vector2D2 yDirection=Vector2D2.vertical();
            if(swapped) {
                Vector2D2 temp=xDirection;
                xDirection=yDirection;
                yDirection=temp;
            }
            if(AxisPositions.xAxisFarDirection(series)<ChartDataLoader.GetDoubleValue(0))xDirection=xDirection.reverse();
            if(AxisPositions.yAxisFarDirection(series)<ChartDataLoader.GetDoubleValue(0))yDirection=yDirection.reverse();
            // The plain horizontal and vertical vectors are passed alongside the adjusted ones,
            // together with the swapped flag and the raw placement values.
            return new PointAttachmentInfo2(anchor,Vector2D2.horizon(),Vector2D2.vertical(),xDirection,yDirection){swapped=swapped,xposition=xPosition,yposition=yPosition};
        }
    }
    internal partial class LabelShapeOption : ChartElementBase<IImageShapeView> {
        private string _shape;
        private readonly IPlotViewBase _plotView;
        private IDataLabelLayout _option;

        public IDataLabelLayout option {
            get {
                return this._option;
            }
            set {
                this._option=value;
            }
        }
        public string shape {
            get {
                return this._shape;
            }
            set {
                // Reassigning the same non-null name is a no-op, while null always clears the
                // view's shape even if it was already null.
                if(value!=null && value==this._shape) { return; }
                this._shape=value;
                if(value==null) {
                    this._getContent()._setImageShape(null);
                    return;
                }
                // Each distinct non-null name is looked up through the plot definition's image
                // provider and the result is set on the content.
                this._getContent()._setImageShape(this._plotView._getDefinition()._imageProvider.getImageInfo(value));
            }
        }
        /// <summary>
        /// The base layout runs first; then, for one connecting line type, showConnectingLine is
        /// overwritten. option must be set before layout.
        /// </summary>
        public override void _layoutLabel(IRenderSurface drawingContext,IRenderState state) {
            base._layoutLabel(drawingContext,state);
            if((int)this.option.connectingLineType==ChartDataLoader.GetIntValue(1)) {
                this.showConnectingLine=ChartDataLoader.GetIntValue(0)!=0;
            }
        }
    }
    /// <summary>
    /// Static helpers that turn placements and the stack's sign into signed values, which
    /// CreateAttachment compares against the loader base value.
    /// </summary>
    internal class AxisPositions {
        public static double xAxisPositionValue(IStackedSeries series,DataLabelAxisPlacement placement) {
            // The x position is decided from the cluster's top point.
            return AxisPlacementHelper.xAxisPositionValue(series.Top(),placement);
        }
        public static double yAxisPositionValue(IStackedSeries series,DataLabelAxisPlacement placement) {
            // This placement returns the loader base value, which CreateAttachment treats as
            // "leave the y coordinate at the center".
            if((int)placement==ChartDataLoader.GetIntValue(1)) {
                return ChartDataLoader.GetDoubleValue(0);
            }
            // Derives a sign flag from the cluster sum by comparing it with loader values.
            bool positive=(series.Sum()>=ChartDataLoader.GetDoubleValue(0)?0:1)==ChartDataLoader.GetIntValue(0);
            // With a reversed y scale the sign flag is re-derived before the same equivalence
            // test. Each branch returns -1 or a loader value.
            if(series._plotView()._yAxisView()._scaleModel._getReversed()) {
                return AxisPlacementHelper.IsEquivalent((positive?1:0)==ChartDataLoader.GetIntValue(0),ChartDataLoader.GetIntValue(3)==(int)placement)?-1:ChartDataLoader.GetIntValue(1);
            }
            return AxisPlacementHelper.IsEquivalent(positive,ChartDataLoader.GetIntValue(3)==(int)placement)?-1:ChartDataLoader.GetIntValue(1);
        }
        /// <summary>
        /// Uses the same sign flag as yAxisPositionValue, recomputed when the y scale is reversed.
        /// It returns a loader value or -1, and CreateAttachment reverses yDirection when the
        /// result is below its base value.
        /// </summary>
        public static double yAxisFarDirection(IStackedSeries series) {
            bool positive=(series.Sum()>=ChartDataLoader.GetDoubleValue(0)?0:1)==ChartDataLoader.GetIntValue(0);
            if(series._plotView()._yAxisView()._scaleModel._getReversed()) {
                positive=(positive?1:0)==ChartDataLoader.GetIntValue(0);
            }
            return positive?ChartDataLoader.GetIntValue(1):-1;
        }
        public static double xAxisFarDirection(IStackedSeries series) {
            return AxisPlacementHelper.xAxisFarDirection(series.Top());
        }
        /// <summary>
        /// Only stacked bar views produce clusters. Other views, and views with no points, return
        /// null, and the axis mode chooses radial or cartesian clusters.
        /// </summary>
        public static List<IStackedSeries> extractStackClusterView(ICartesianPlotView plotView) {
            if(plotView._isStack() && plotView is IBarSeriesView) {
                IBarSeriesView barView=plotView as IBarSeriesView;
                List<List<ICartesianPointView>> groups=GroupPointsByXIndex(barView);
                if(groups==null) {
                    return null;
                }
                AxisMode mode=barView._getCartesianPlotDefinition()._getAxisMode();
                if((int)mode==ChartDataLoader.GetIntValue(1) || (int)mode==ChartDataLoader.GetIntValue(3)) {
                    return ArrayExtensions.Map<IStackedSeries,List<ICartesianPointView>>(groups,points=>new RadialStackCluster(barView,points));
                }
                return ArrayExtensions.Map<IStackedSeries,List<ICartesianPointView>>(groups,points=>new CartesianStackCluster(barView,points));
            }
            return null;
        }
        /// <summary>
        /// Groups points by x value index in first-seen order. xIndices records that order because
        /// the store is only used for lookup. Example: indices 2,1,2 give groups [[p1,p3],[p2]].
        /// </summary>
        private static List<List<ICartesianPointView>> GroupPointsByXIndex(ICartesianPlotView plotView) {
            List<double?> xIndices=new List<double?>();
            IValueStore<double?,List<ICartesianPointView>> pointsByIndex=new IValueStore<double?,List<ICartesianPointView>>();
            foreach(ICartesianPointView point in plotView._getCartesianPointViews()) {
                double? xIndex=point._getXValueIndex();
                List<ICartesianPointView> group=pointsByIndex._get(xIndex);
                if(group==null) {
                    group=new List<ICartesianPointView>();
                    pointsByIndex._set(xIndex,group);
                    // Push takes an array of items, so each value is wrapped in a one-element
                    // array.
                    double?[] indexItems=new double?[ChartDataLoader.GetIntValue(1)];
                    indexItems[ChartDataLoader.GetIntValue(0)]=xIndex;
                    ArrayExtensions.Push<double?>(xIndices,indexItems);
                }
                ICartesianPointView[] pointItems=new ICartesianPointView[ChartDataLoader.GetIntValue(1)];
                pointItems[ChartDataLoader.GetIntValue(0)]=point;
                ArrayExtensions.Push<ICartesianPointView>(group,pointItems);
            }
            if(xIndices.Count<=ChartDataLoader.GetIntValue(0)) {
                return null;
            }
            // Maps the ordered indices back to their groups, so each group appears once.
            return ArrayExtensions.Map<List<ICartesianPointView>,double?>(xIndices,index=>pointsByIndex._get(index));
        }
    }
    internal class LabelTextProvider : ISeriesElement, ITokenValueResolver, IInterfaceQuery, IIdentifierResolver, IDefaultFormatProvider {
        private readonly IStackedSeries _series;
        private readonly IFormatter _formatter;

        public LabelTextProvider(IStackedSeries series,IFormatter formatter) {
            this._series=series;
            // With no formatter given, a default string formatter is built from the plot's plugin
            // collection.
            this._formatter=formatter!=null?formatter:StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null,series._plotView()._getDefinition()._pluginCollection);
        }
        /// <summary>
        /// The plot's data label format wins when both it and its value are set; otherwise the
        /// formatter's default for a loader-chosen data type is used.
        /// </summary>
        public string _getDefaultFormat(IExpressionSyntax a) {
            if(this._series._plotView()._dataPointDataLabelOption().format!=null) {
                if(this._series._plotView()._dataPointDataLabelOption().format.value!=null) {
                    return this._series._plotView()._dataPointDataLabelOption().format.value;
                }
            }
            return this._formatter.defaultFormat((DataType)ChartDataLoader.GetIntValue(14),new bool?(ChartDataLoader.GetIntValue(0)!=0));
        }
        public string _getDefaultFormatType() {
            return null;
        }
        public IFormatter _getStringFormatting() {
            return this._formatter;
        }
        /// <summary>
        /// Only one token is recognized, and it yields the cluster sum as a formatted value. A null
        /// or unrecognized token returns null, and the format and value arguments are ignored.
        /// </summary>
        public IStringFormatter getTokenValue(string token,string format,double? value) {
            if(token==null) {
                return null;
            }
            if(token==TextResources.DecodeText("",62015)) {
                return new FormattedValue((AggregateValue)this._series.Sum(),this._formatter);
            }
            return null;
        }
        /// <summary>
        /// One name returns the cluster itself. Longer names starting with a fixed prefix have that
        /// prefix cut off, and the remainder is read from the cluster as a property path.
        /// </summary>
        public object getIdentifierValue(string name) {
            if(name==TextResources.DecodeText("",63386)) {
                return this._series;
            }
            if(name.Length>ChartDataLoader.GetIntValue(26)) {
                if(StringExtensions.substring(name,ChartDataLoader.GetDoubleValue(0),ChartDataLoader.GetDoubleValue(57))==TextResources.DecodeText("",62306)) {
                    if(this._series!=null) {
                        PropertyAccessor accessor=new PropertyAccessor(StringExtensions.substring(name,ChartDataLoader.GetDoubleValue(57)));
                        return accessor._getValue(this._series);
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Answers itself for three interface names and null for any other.
        /// </summary>
        public IInterfaceQuery queryInterface(string name) {
            if(name==TextResources.DecodeText("",62281) || name==TextResources.DecodeText("",58717) || name==TextResources.DecodeText("",57890)) {
                return this;
            }
            return null;
        }
    }
    internal class CartesianStackCluster : StackClusterBase, IStackedSeriesBounds, IStackedSeries {
        public CartesianStackCluster(ICartesianPlotView plotView,List<ICartesianPointView> points) : base(plotView,points) {
        }

        /// <summary>
        /// Unions the rectangles of visible points pairwise, for example two bars stacked at one x
        /// give one box spanning both. The result is null when no point is visible, which
        /// CreateAttachment guards with _visible first.
        /// </summary>
        public IRectangle _rectangle() {
            IRectangle rect=null;
            foreach(ICartesianPointView point in this._points()) {
                if(rect==null) {
                    rect=point._getRectangle();
                }
                else {
                    IRectangle[] rects=new IRectangle[ChartDataLoader.GetIntValue(3)];
                    rects[ChartDataLoader.GetIntValue(0)]=rect;
                    rects[ChartDataLoader.GetIntValue(1)]=point._getRectangle();
                    rect=RectangleUtil._unionOfRectangles(rects);
                }
            }
            return rect;
        }
    }
    /// <summary>
    /// Keeps all points, hidden ones included; every query except _visible filters to visible
    /// points on each call.
    /// </summary>
    internal class StackClusterBase : IStackedSeries {
        private readonly ICartesianPlotView _plotViewField;
        private readonly List<ICartesianPointView> _allPoints;

        public StackClusterBase(ICartesianPlotView plotView,List<ICartesianPointView> points) {
            this._plotViewField=plotView;
            this._allPoints=points;
        }
        public bool _visible() {
            return ArrayExtensions.AnyMatch(this._allPoints,point=>point._isVisible());
        }
        public ICartesianPlotView _plotView() {
            return this._plotViewField;
        }
        public List<ICartesianPointView> _points() {
            return ArrayExtensions.filter(this._allPoints,point=>point._isVisible());
        }
        /// <summary>
        /// Seeded with the first visible point; because of &gt;=, ties go to the last point holding
        /// the maximum, e.g. values 3,5,5 pick the third point.
        /// </summary>
        public ICartesianPointView Top() {
            List<ICartesianPointView> points=this._points();
            double max=_getStackChartYValue(ArrayExtensions.Get(points,ChartDataLoader.GetIntValue(0)));
            ICartesianPointView top=ArrayExtensions.Get(points,ChartDataLoader.GetIntValue(0));
            foreach(ICartesianPointView point in this._points()) {
                double value=_getStackChartYValue(point);
                if(value>=max) {
                    top=point;
                    max=value;
                }
            }
            return top;
        }
        /// <summary>
        /// The strict &lt; keeps the earliest point on ties, e.g. values 2,1,1 pick the second
        /// point.
        /// </summary>
        public ICartesianPointView _bottom() {
            List<ICartesianPointView> points=this._points();
            double min=_getStackChartYValue(ArrayExtensions.Get(points,ChartDataLoader.GetIntValue(0)));
            ICartesianPointView bottom=ArrayExtensions.Get(points,ChartDataLoader.GetIntValue(0));
            foreach(ICartesianPointView point in this._points()) {
                double value=_getStackChartYValue(point);
                if(value<min) {
                    bottom=point;
                    min=value;
                }
            }
            return bottom;
        }
        /// <summary>
        /// Points with no value add the loader base value instead.
        /// </summary>
        public double Sum() {
            double sum=ChartDataLoader.GetDoubleValue(0);
            foreach(ICartesianPointView point in this._points()) {
                double? value=point._value();
                sum+=value.HasValue?value.Value:ChartDataLoader.GetDoubleValue(0);
            }
            return sum;
        }
        /// <summary>
        /// A point without a display value falls back to the loader base value.
        /// </summary>
        public static double _getStackChartYValue(ICartesianPointView point) {
            IPreviousValue displayValue=point._getDisplayValue();
            if(displayValue!=null) {
                return displayValue.value.Value;
            }
            return ChartDataLoader.GetDoubleValue(0);
        }
    }
    /// <summary>
    /// Radial cluster whose geometry is read from its top or bottom point; each visible point is
    /// used as an IDonutBarPointView.
    /// </summary>
    internal class RadialStackCluster : StackClusterBase, IRadialStackedSeries, IStackedSeries {
        public RadialStackCluster(IBarSeriesView plotView,List<ICartesianPointView> points) : base(plotView,points) {
        }
        public IPoint _center() {
            return (this.Top() as IDonutBarPointView)._getCenter();
        }
        public double _startAngle() {
            // A reversed vertical scale takes the start angle from the top point instead of the
            // bottom one.
            if(this._plotView()._verticalAxisView()._scaleModel._getReversed()) {
                return (this.Top() as IDonutBarPointView)._getStartAngle();
            }
            return (this._bottom() as IDonutBarPointView)._getStartAngle();
        }
        public double _radius() {
            // Outer radius comes from the top point and inner radius from the bottom point; a
            // reversed horizontal scale swaps the two.
            if(this._plotView()._horizontalAxisView()._scaleModel._getReversed()) {
                return (this._bottom() as IDonutBarPointView)._getRadius();
            }
            return (this.Top() as IDonutBarPointView)._getRadius();
        }
        public double _innerRadius() {
            if(this._plotView()._horizontalAxisView()._scaleModel._getReversed()) {
                return (this.Top() as IDonutBarPointView)._getInnerRadius();
            }
            return (this._bottom() as IDonutBarPointView)._getInnerRadius();
        }
        /// <summary>
        /// With swapped axes the top point's sweep is used; otherwise sweeps are summed, e.g. 0.4
        /// and 0.6 give 1.0.
        /// </summary>
        public double _sweep() {
            if(this._plotView()._isSwapedAxes()) {
                return (this.Top() as IDonutBarPointView)._getSweep();
            }
            double sweep=ChartDataLoader.GetDoubleValue(0);
            foreach(ICartesianPointView point in this._points()) {
                sweep+=(point as IDonutBarPointView)._getSweep();
            }
            return sweep;
        }
        /// <summary>
        /// A radius equal to the loader base value is replaced by another loader value. With a
        /// point space policy the coordinate comes from the point covering the angle, and it is
        /// null if none does. Otherwise plain polar math applies: center (100,50), angle 0, radius
        /// 20 gives (120,50).
        /// </summary>
        public IPoint _getPointCoordOnStackRadialBarCluster(double angle,double radius) {
            IPoint coord=null;
            if(radius==ChartDataLoader.GetDoubleValue(0)) {
                radius=ChartDataLoader.GetDoubleValue(70);
            }
            if((this._plotView() as IBarSeriesView)._getPointSpacePolicy()!=null) {
                IDonutBarPointView point=FindPointAtAngle(angle);
                if(point!=null) {
                    coord=point._getPointCoordOnDonutShape(angle,radius);
                }
            }
            else {
                IPoint center=this._center();
                coord=new Point2D(center.X+MathHelper.cos(angle)*radius,center.Y+MathHelper.sin(angle)*radius);
            }
            return coord;
        }
        /// <summary>
        /// Returns the first visible point whose inclusive range [start, start+sweep] contains the
        /// angle, so a shared boundary goes to the earlier point. Example: start 0.5 and sweep 1.0
        /// match an angle of 1.5. Angles are not wrapped, so an angle outside every range returns
        /// null.
        /// </summary>
        private IDonutBarPointView FindPointAtAngle(double angle) {
            foreach(ICartesianPointView item in this._points()) {
                IDonutBarPointView point=item as IDonutBarPointView;
                double startAngle=point._getStartAngle();
                double endAngle=point._getStartAngle()+point._getSweep();
                if(!(startAngle<=angle))
                    continue;
                if(!(angle<=endAngle))
                    continue;
                return point;
            }
            return null;
        }
    }
}
