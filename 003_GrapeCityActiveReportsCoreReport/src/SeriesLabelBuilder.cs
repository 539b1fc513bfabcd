/*
 * Builds, positions and draws data labels that are joined to their chart points by connecting
 * lines. SeriesLabelBuilder makes one ConnectingLineLabel per point view: it wraps the label text
 * in a JunctionShape and binds attachment agents chosen by the point view's type. In a layout pass
 * the base class lays labels out first. On plots using both axes, Auto labels that spill past the
 * inner plot area are then laid out again as Inside, and every label is shifted back within the
 * plot outline. Last, a lazily built layouter is initialized. LabelLayout3 gives a layouter a
 * movable snapshot of one label's geometry, and update pushes the moves back to the label.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Working geometry for one ConnectingLineLabel. translate moves only the snapshot and records
    /// the total shift. update applies that total to the real label and then snapshots again.
    /// </summary>
    internal class LabelLayout3
    {
        private ConnectingLineLabel labelValue;
        /// <summary>
        /// Running shift since the last Initialize, kept as two entries that translate adds dx and
        /// dy to; Initialize resets it.
        /// </summary>
        private List<double> offset;
        /// <summary>
        /// Clone of the label's rectangle shape, so that moves made through translate leave the
        /// label's own shape alone until update.
        /// </summary>
        private RotatedShape shapeCopy;
        /// <summary>
        /// Rectangle from label._getBoundingRectangle; translate edits its Left and Top directly.
        /// </summary>
        private IRectangle boundingBox;
        private Vector2D2 velocityValue;
        private bool visibleValue;
        public ConnectingLineLabel label { get => labelValue; set => labelValue = value; }
        public Vector2D2 velocity { get => velocityValue; set => velocityValue = value; }
        public bool visible { get => visibleValue; set => visibleValue = value; }
        public LabelLayout3(ConnectingLineLabel connectingLabel)
        {
            // visible is true exactly when the loader's integer value is nonzero.
            visible = ChartDataLoader.GetIntValue(1) != 0;
            label = connectingLabel;
            // Initialize reads from label, so label must be set before this call.
            Initialize();
        }
        /// <summary>
        /// Reads and writes the label's overlap flag, the same flag RenderLabels checks to skip a
        /// label.
        /// </summary>
        public bool hidden{ get => label._getOverlap();set=>label._setOverlap(value);}
        /// <summary>
        /// Re-reads shape and bounding box from the label and zeroes velocity and offset from
        /// loader values. A label with no rectangle shape leaves shapeCopy null.
        /// </summary>
        public void Initialize()
        {
            var rectangleShape = label._rectangleShape();
            if (rectangleShape != null)
            {
                shapeCopy = rectangleShape.clone() as RotatedShape;
            }
            else
            {
                shapeCopy = null;
            }
            boundingBox = label._getBoundingRectangle();
            velocity = new Vector2D2(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
            offset = new List<double>() { ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0) };
        }
        public IRectangle GetBoundingBox()
        {
            return boundingBox;
        }
        public RotatedShape shape()
        {
            return shapeCopy;
        }
        /// <summary>
        /// Center of the snapshot bounding box, or null when the label had none.
        /// </summary>
        public IPoint position()
        {
            if (boundingBox != null)
            {
                return boundingBox.center;
            }
            return null;
        }
        public IPoint lineStart()
        {
            return label._lineStart();
        }
        /// <summary>
        /// Moves the snapshot box and shape and adds to the pending offset; null box or shape parts
        /// are skipped.
        /// </summary>
        public void translate(double dx,double dy)
        {
            offset[ChartDataLoader.GetIntValue(0)] += dx;
            offset[ChartDataLoader.GetIntValue(1)] += dy;
            if (boundingBox != null)
            {
                boundingBox.Left += dx;
                boundingBox.Top += dy;
            }
            if (shapeCopy != null)
            {
                shapeCopy._translate(dx, dy);
            }
        }
        /// <summary>
        /// Moves the real label only when either pending offset entry differs from the loader's
        /// reference value. Initialize then runs in every case, so the snapshot follows the label
        /// and the offset starts over.
        /// </summary>
        public void update()
        {
            if (offset[ChartDataLoader.GetIntValue(0)] != ChartDataLoader.GetDoubleValue(0) || offset[ChartDataLoader.GetIntValue(1)] != ChartDataLoader.GetDoubleValue(0))
            {
                label._translate(offset[ChartDataLoader.GetIntValue(0)], offset[ChartDataLoader.GetIntValue(1)]);
            }
            Initialize();
        }
    }
    /// <summary>
    /// Label view for one plot. Labels are created per point through CreateLabelView and stored in
    /// the base class's labelViews.
    /// </summary>
    internal class SeriesLabelBuilder : PointDataLabelViewBase<IPlotViewBase, IBelrovanDataLabelView, ConnectingLineLabel>
    {
        private IRenderLayouter layouter;
        public SeriesLabelBuilder(IPlotViewBase plot, IBelrovanDataLabelView dataLabelView) : base(plot, dataLabelView)
        {
        }
        /// <summary>
        /// Returns null when the point has no data label, when the view is neither
        /// ICartesianPointView nor IPointView, or when no attachment agent fits the view's type.
        /// </summary>
        protected override ConnectingLineLabel CreateLabelView(IChartPointView pointView)
        {
            IImageShapeView content = null;
            ConnectingLineLabel label = null;
            var dataLabel = pointView._dataLabel();
            if (dataLabel == null)
            {
                return null;
            }
            if (!(pointView is ICartesianPointView))
            {
                if (!(pointView is IPointView))
                {
                    return null;
                }
            }
            var layout = pointView.Text as IDataLabelLayout;
            // Content is built first because the label holds it and every attachment agent
            // receives it.
            content = CreateJunctionShape(dataLabel, pointView, layout);
            label = CreateConnectingLabel(pointView, content, layout);
            if (label != null)
            {
                IAttachmentAgentFactory agentFactory = null;
                // Order of the type checks matters. A cartesian view that is a symbol view gets
                // two agents, cartesian then rectangle, even if it also implements a later
                // interface. Donut bar views get a pie agent, and stack views a rectangle agent. A
                // non-cartesian IPointView gets a DataLabelAttachment.
                if (!(pointView is ICartesianPointView))
                {
                    if (!(pointView is IPointView))
                    {
                    }
                    else
                    {
                        AttachmentAgent[] pointAgents = {new DataLabelAttachment<IPointView>(pointView as IPointView, layout, content)};
                        agentFactory = new AttachmentAgentManager(pointAgents);
                    }
                }
                else
                {
                    if (!(pointView is ISymbolPointView))
                    {
                        if (!(pointView is IDonutBarPointView))
                        {
                            if (!(pointView is IStackPointView))
                            {
                            }
                            else
                            {
                                AttachmentAgent[] stackAgents =
                                {new RectangleLabelAttachment<IStackPointView>(pointView as IStackPointView, layout, content)};
                                agentFactory = new AttachmentAgentManager(stackAgents);
                            }
                        }
                        else
                        {
                            AttachmentAgent[] donutAgents = {new PieLabelAttachment<IDonutBarPointView>(pointView as IDonutBarPointView, layout, content)};
                            agentFactory = new AttachmentAgentManager(donutAgents);
                        }
                    }
                    else
                    {
                        AttachmentAgent[] symbolAgents = {new CartesianLabelAttachment<ISymbolPointView>(pointView as ISymbolPointView, layout, content), new RectangleLabelAttachment<ISymbolPointView>(pointView as ISymbolPointView, layout, content)};
                        agentFactory = new AttachmentAgentManager(symbolAgents);
                    }
                }
                // Cartesian views of any other kind end here with no agent, so their label is
                // dropped.
                if (content == null || agentFactory == null)
                {
                    return null;
                }
                label.Bind(agentFactory);
            }
            return label;
        }
        /// <summary>
        /// Offset text is parsed into a point. If parsing yields null, xOffset and yOffset keep
        /// their defaults. The layout's shape content replaces the label's shape only when present.
        /// </summary>
        private ConnectingLineLabel CreateConnectingLabel(IChartPointView pointView, IImageShapeView content, IDataLabelLayout layout)
        {
            IPoint2D labelOffset = null;
            ConnectingLineLabel label = new ConnectingLineLabel(pointView, layout);
            labelOffset = ChartGeometryHelpers._parseCoordinateValue(layout.offset);
            label._setContent(content);
            if (labelOffset != null)
            {
                label.xOffset = labelOffset.X;
                label.yOffset = labelOffset.Y;
            }
            if (layout.shape.content != null)
            {
                label.shape = layout.shape.content;
            }
            return label;
        }
        /// <summary>
        /// labelCenter and shapeScale are each read as a pair of entries, chosen by the loader's
        /// integer values. Each is applied only when the layout supplies it.
        /// </summary>
        private IImageShapeView CreateJunctionShape(ITextHolder dataLabel, IChartPointView pointView, IDataLabelLayout layout)
        {
            var junction = new JunctionShape(dataLabel.Text);
            junction.textStyle = layout.textStyle;
            junction.backgroundStyle = layout.style;
            if (layout.shape.labelCenter != null)
            {
                junction._setShapeLocation(layout.shape.labelCenter[ChartDataLoader.GetIntValue(0)], layout.shape.labelCenter[ChartDataLoader.GetIntValue(1)]);
            }
            if (layout.shape.shapeScale != null)
            {
                junction._setShapeScale(layout.shape.shapeScale[ChartDataLoader.GetIntValue(0)], layout.shape.shapeScale[ChartDataLoader.GetIntValue(1)]);
            }
            junction._position(layout.position);
            return junction;
        }
        private List<ConnectingLineLabel> GetLabels()
        {
            return labelViews;
        }
        /// <summary>
        /// Order is required. The base layout produces the bounding rectangles the next steps read,
        /// and relayout runs before clamping so clamping sees the new positions. The layouter is
        /// built once and reused, but it is re-initialized with the current labels on every pass.
        /// </summary>
        protected override void LayoutLabels(IRenderSurface surface, IRenderState state)
        {
            base.LayoutLabels(surface, state);
            RelayoutOverflowingLabels(surface, Owner, GetLabels(), state);
            ClampLabelsToPlot(surface, Owner, GetLabels(), state);
            if (layouter == null)
            {
                layouter = LayoutFactory.build(Owner, definition._getBelrovanDataLabelOption());
            }
            layouter.Init(GetLabels(), state);
        }
        /// <summary>
        /// Does nothing unless state._renderLabel is set. With OverlappingLabels.None the layouter
        /// arranges the labels and calls back to draw them. Default and ShiftData first run an
        /// overlap check that sets label overlap flags. Any other value draws at once.
        /// </summary>
        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            if (state._renderLabel)
            {
                if (Owner._dataPointDataLabelOption().overlappingLabels == OverlappingLabels.None)
                {
                    // layouter is assigned in LayoutLabels, so a layout pass must come before
                    // rendering in this mode.
                    layouter._layout(new ClickHandler(delegate () { RenderLabels(surface, state); }), state);
                }
                else if (Owner._dataPointDataLabelOption().overlappingLabels == OverlappingLabels.Default ||
                         Owner._dataPointDataLabelOption().overlappingLabels == OverlappingLabels.ShiftData)
                {
                    IntersectionChecker._checkOverlap(state, labelViews, OverlappingLabels.Default);
                    RenderLabels(surface, state);
                }
                else
                {
                    RenderLabels(surface, state);
                }
            }
        }
        // region 防止label重叠
        private void RenderLabels(IRenderSurface surface, IRenderState state)
        {
            // Labels flagged as overlapping are skipped; the rest draw in list order.
            foreach (var label in GetLabels())
            {
                if (label._getOverlap())
                {
                    continue;
                }
                label._render(surface, state);
            }
        }
        /// <summary>
        /// True only for a cartesian plot whose axisMode is Both; Primary, other modes and
        /// non-cartesian plots give false.
        /// </summary>
        private bool UsesBothAxes(IPlotViewBase plot)
        {
            if (plot is ICartesianPlotView) {
                var axisMode = plot._getDefinition()._plotConfigOption.axisMode;
                if (axisMode == AxisMode.Both) {
                    return true;
                } else if (axisMode == AxisMode.Primary) {
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Only labels whose option position is Auto and that have a bounding rectangle are
        /// examined. A label that reaches past the inner plot area by more than a threshold is laid
        /// out once as Inside, then its content is set back to Auto so later passes treat it as
        /// Auto again.
        /// </summary>
        private void RelayoutOverflowingLabels(IRenderSurface surface,IPlotViewBase plot, List<ConnectingLineLabel> labels, IRenderState state)
        {
            if (!UsesBothAxes(plot))
            {
                return;
            }
            IRectangle plotArea = state._innerPlotAreaRect;
            if (plotArea == null)
            {
                return;
            }
            // All four thresholds hold the same loader value.
            var thresholds = new List<double>() {ChartDataLoader.GetDoubleValue(29), ChartDataLoader.GetDoubleValue(29), ChartDataLoader.GetDoubleValue(29), ChartDataLoader.GetDoubleValue(29) };
            var swapped = (plot as ICartesianPlotView) ._isSwapedAxes ();
            foreach (ConnectingLineLabel label in labels)
            {
                if (label.option.position != BELROVANPosition.Auto)
                {
                    continue;
                }
                IRectangle bounds = label._getBoundingRectangle();
                if (bounds == null)
                {
                    continue;
                }
                // With swapped axes, overflow is tested on the left and right edges; otherwise on
                // the top and bottom. Overflow is the distance the box sits outside the plot edge.
                if (swapped)
                {
                    if (!(plotArea.Left - bounds.Left > thresholds[ChartDataLoader.GetIntValue(14)] || bounds.right - plotArea.right > thresholds[ChartDataLoader.GetIntValue(1)]))
                    {
                        continue;
                    }
                }
                else
                {
                    if (!(plotArea.Top - bounds.Top > thresholds[ChartDataLoader.GetIntValue(0)] || bounds.bottom - plotArea.bottom > thresholds[ChartDataLoader.GetIntValue(3)]))
                    {
                        continue;
                    }
                }
                ((IJunctionLayoutView)label._getContent())._position(BELROVANPosition.Inside);
                // The label is laid out here while its content position is temporarily Inside.
                label._layoutLabel(surface, state);
                ((IJunctionLayoutView)label._getContent())._position(BELROVANPosition.Auto);
            }
        }
        /// <summary>
        /// Shifts each label by the smallest amount that brings its box edge back to the outline.
        /// Example: box top 5, outline top 10 gives dy = 5; box right 210, outline right 200 gives
        /// dx = -10. When a box is larger than the outline, the top and left edges win.
        /// </summary>
        private void ClampLabelsToPlot(IRenderSurface surface, IPlotViewBase plot, List<ConnectingLineLabel> labels, IRenderState state)
        {
            if (!UsesBothAxes(plot)) {
                return;
            }
            var outline = (plot as ICartesianPlotView) ._getOutlineRectangle ();
            if (outline == null) {
                return;
            }
            foreach (ConnectingLineLabel label in labels) {
                var bounds = label._getBoundingRectangle();
                if (bounds == null) {
                     continue;
                }
                var dx = ChartDataLoader.GetDoubleValue (0);
                var dy = ChartDataLoader.GetDoubleValue (0);
                if (bounds.Top < outline.Top) {
                    dy = outline.Top - bounds.Top;
                } else if (bounds.bottom > outline.bottom) {
                    dy = outline.bottom - bounds.bottom;
                }
                if (bounds.Left < outline.Left) {
                    dx = outline.Left - bounds.Left;
                } else if (bounds.right > outline.right) {
                    dx = outline.right - bounds.right;
                }
                // Called for every label with a box, even when neither shift was changed.
                label._translate (dx, dy);
            };
        }
        // endregion
    }
    /// <summary>
    /// Create ignores chartView and returns null.
    /// </summary>
    internal class EmptyLabelFactory
    {
        public static IAnimationScheduler Create(IChartView chartView)
        {
            return null;
        }
    }
}
