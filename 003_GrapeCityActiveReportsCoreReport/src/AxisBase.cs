/*
 * Measures, lays out and draws one chart axis: its axis line, major and minor tick marks, grid
 * lines across the plot area, tick labels, multi-level group labels with separator lines between
 * groups, a unit caption and a title. _measure runs first and finds the axis thickness by taking
 * each part's extent off the given size in turn, storing per-row label extents in labelSizes.
 * OnBeforeLayout then clears the previous tick, grid and group views and lays out each part in a
 * fixed order, and RenderBody draws them. Group labels come from a key tree built from the scale's
 * data ticks, cached until a new scale is created, and from label groups cached until the next
 * layout. For vertical axes, incoming rectangles have width and height swapped so that width runs
 * along the axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.DataVisualization.Options;
using Orientation = GrapeCity.DataVisualization.Chart.Orientation;
using DimensionType = GrapeCity.DataVisualization.Options.ValueOptionType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Derived axes supply grid line creation through CreateGridLine and may override the virtual
    /// layout steps, the group label node type and caption measurement.
    /// </summary>
    internal abstract class AxisBase<TCoordinateSystem> : AxisView<IAxisDefinition, ICoordinateSystemView>, IAxisLabelMeasure, IAxisView, IView, IInterfaceQuery, IIdentifiable, IAxisOptionModel, IElementView, IChartBinding, ITickValueBuilder
            where TCoordinateSystem : ICoordinateSystemView
    {
        /// <summary>
        /// Key tree of data tick values grouped by their label keys. GetLabelTree builds it lazily,
        /// and OnScaleCreated drops it so it is rebuilt against the new scale.
        /// </summary>
        private ISortedTree labelTree;
        /// <summary>
        /// Levels of parent (group) labels above the tick labels, outermost level at index 0.
        /// GetLabelGroups builds it lazily, and OnBeforeLayout resets it to null at the start of
        /// each layout.
        /// </summary>
        private List<List<IHierarchyNode>> labelGroups;
        /// <summary>
        /// Group separator lines produced by LayoutTickLines, cleared in OnBeforeLayout and drawn
        /// by DrawTickLines.
        /// </summary>
        private readonly List<IRotateLineProvider> tickLines;
        /// <summary>
        /// Margins are only stored and returned through the accessors below; a null passed to a
        /// setter leaves the stored value unchanged.
        /// </summary>
        private double leftMargin;
        private double rightMargin;
        private double topMargin;
        private double bottomMargin;
        /// <summary>
        /// Plot area rectangle taken from the render state in OnBeforeLayout. Grid lines span it,
        /// and inside group tick lines get their inner length from the gap between it and the axis
        /// rectangle.
        /// </summary>
        protected IRectangle plotRect;
        /// <summary>
        /// Created once in the constructor. ReserveLabelWidth moves its end points and sets its
        /// width on every layout, and RenderAxisLine draws it.
        /// </summary>
        protected readonly ILinePointView axisLine;
        /// <summary>
        /// Measures and places the major tick labels; the constructor picks it from the axis option
        /// plugins.
        /// </summary>
        private readonly ITickLabelLayoutPolicy tickLabelLayoutPolicy;
        /// <summary>
        /// Lower bound on the thickness _measure gives a hidden-label axis; it is read from a
        /// loader constant in the constructor.
        /// </summary>
        protected readonly double minimumHeight;
        /// <summary>
        /// Across-axis extent of each group label row, outermost group first, followed by the tick
        /// label extent. Every _measure call clears and refills it, and CollectTickPositions sums a
        /// tail of it to size group separator lines.
        /// </summary>
        protected List<double> labelSizes;

        /// <summary>
        /// Builds one grid line between two points on the plot rectangle edges; a null result means
        /// no grid line is added for that tick.
        /// </summary>
        protected abstract IGridLineView CreateGridLine(double tick, bool isMajor, IPoint startPoint, IPoint endPoint);

        /// <summary>
        /// The layout policy lookup reads the axis definition's plugins, so it happens after base
        /// construction has stored the definition. The label tree and groups start as null and are
        /// built on first use.
        /// </summary>
        public AxisBase(TCoordinateSystem coordinateSystem, IAxisDefinition definition) : base(coordinateSystem, definition)
        {
            minimumHeight = ChartDataLoader.GetDoubleValue(87);
            labelTree = null;
            labelGroups = null;
            tickLines = new List<IRotateLineProvider>();
            axisLine = CreateAxisLine();
            leftMargin = 0;
            rightMargin = 0;
            topMargin = 0;
            bottomMargin = 0;
            labelSizes = new List<double>();
            tickLabelLayoutPolicy = TickLabelLayoutRegistry._defaultBuilders()._tickLabelLayoutPolicy(this, axisDefinition._option.plugins, axisDefinition._pluginCollection);
        }

        /// <summary>
        /// A new scale can carry different data ticks, so the cached key tree is dropped before the
        /// base class handles the scale.
        /// </summary>
        protected override void OnScaleCreated(IAxisScale2 scale)
        {
            labelTree = null;
            base.OnScaleCreated(scale);
        }

        /// <summary>
        /// Builds the tree only when some major tick label has more than one key; otherwise an
        /// empty tree is cached, and later group traversals then have nothing to visit. Each data
        /// tick is inserted under its label keys. A post-order pass then widens every inner node's
        /// range to cover its children, and because children are visited first, ranges propagate up
        /// to the root in one pass.
        /// </summary>
        private ISortedTree GetLabelTree()
        {
            if ((this.labelTree == null))
            {
                if (this.HasMultiLevelLabels())
                {
                    var dataValues = new List<double>();
                    // Only scales that expose data ticks contribute values; any other scale leaves
                    // the list empty, and the tree has no entries.
                    if ((this._scaleModel._scale is IDataTickScale))
                    {
                        dataValues = ((IDataTickScale)this._scaleModel._scale)._dataTicks();
                    }
                    this.labelTree = new KeyTree();
                    foreach (var value in dataValues)
                    {
                        this.labelTree._insert(value, this.axisModel._getLabelKeys(value));
                    }
                    this.labelTree._traversePostOrder(new IndexedAction2<ISortedTreeNode>(AccumulateExtent));
                }
                else
                {
                    this.labelTree = new KeyTree();
                }
            }
            return this.labelTree;
        }

        /// <summary>
        /// Leaves keep the range set when they were inserted. An inner node takes the smallest
        /// child minimum and the largest child maximum, starting from two loader constants as seed
        /// bounds. Example: children spanning [1,2] and [3,5] give the parent [1,5] when the seeds
        /// lie outside that span.
        /// </summary>
        private static void AccumulateExtent(ISortedTreeNode node, int level)
        {
            if ((node._getChildren().Count == 0))
            {
                return;
            }
            double min = ChartDataLoader.GetDoubleValue(6);
            double max = ChartDataLoader.GetDoubleValue(5);
            foreach (var child in node._getChildren())
            {
                min = MathHelper.min(new double?[] { child._range._min, min });
                max = MathHelper.max(new double?[] { child._range._max, max });
            }
            node._range._min = min;
            node._range._max = max;
        }

        /// <summary>
        /// Returns true as soon as one major tick label is a hierarchy node with two or more keys;
        /// labels with a single key never make the axis multi-level.
        /// </summary>
        private bool HasMultiLevelLabels()
        {
            foreach (var labelView in this._majorTickLabelViews())
            {
                if (labelView is IHierarchyNode)
                {
                    if (((IHierarchyNode)labelView).Keys.Count > 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the major tick labels followed by the group labels, nearest group level first
        /// and outermost level last. The group list is sliced before reversing, so the cached
        /// labelGroups order is not disturbed. Overlap hiding and ComputeLabelBounds walk this
        /// combined list.
        /// </summary>
        public override List<IAxisLabelView> _labelViews()
        {
            var labelViews = ArrayExtensions.asArray<IAxisLabelView>(ArrayExtensions.slice<TickLabelView>(this._majorTickLabelViews()));

            foreach (var group in ArrayExtensions.reverse<List<IHierarchyNode>>(ArrayExtensions.slice<List<IHierarchyNode>>(this.GetLabelGroups())))
            {
                foreach (var viewWithKeyGroup in group)
                {
                    labelViews.Add(viewWithKeyGroup);
                }
            }

            return labelViews;
        }

        /// <summary>
        /// Builds the group levels once per layout. Tick labels that have keys are indexed by their
        /// joined key string and gathered into one list. The post-order tree walk then creates one
        /// parent label per inner node and links matching children to it. CollectParentGroups adds
        /// one level per generation of parents, innermost first, and the final Reverse puts the
        /// outermost level at index 0. The tick labels themselves are never stored as a level.
        /// </summary>
        protected List<List<IHierarchyNode>> GetLabelGroups()
        {
            if ((this.labelGroups == null))
            {
                this.labelGroups = new List<List<IHierarchyNode>>();
                var labelsByKey = new IValueStore<string, IHierarchyNode>();
                var group = new List<IHierarchyNode>();
                foreach (var viewOrKey in this._majorTickLabelViews())
                {
                    if (viewOrKey is IHierarchyNode)
                    {
                        var viewWithKeys = viewOrKey as IHierarchyNode;
                        if (viewWithKeys.Keys.Count > 0)
                        {
                            group.Add(viewWithKeys);
                            // Labels without keys are left out of both the index and the gathered
                            // list, so they never get a parent or a place in the group levels.
                            labelsByKey._set(ArrayExtensions.Join(viewWithKeys.Keys, TextResources.DecodeText("", 57945)), viewWithKeys);
                        }
                    }
                }
                var formatter = this.stringFormatter;
                // Post-order guarantees that a node's children have registered their labels under
                // their joined keys before the node itself creates its label and links them.
                this.GetLabelTree()._traversePostOrder(new IndexedAction2<ISortedTreeNode>((node, level) => this.BuildLabelTree(node, formatter, labelsByKey)));
                this.CollectParentGroups(group);
                this.labelGroups.Reverse();
            }
            return this.labelGroups;
        }

        /// <summary>
        /// Creates the label for one inner tree node, placed at the middle of its range after
        /// clipping to the scale's nice bounds. Example: range [2,8] on a scale with nice bounds
        /// [0,5] gives start 2, end 5 and value 3.5. Leaves, nodes with a non-finite range bound
        /// and nodes without keys are skipped. The text is built from the node's last key, and the
        /// new label is registered under its joined keys so that its own parent can find it later
        /// in the walk.
        /// </summary>
        private void BuildLabelTree(ISortedTreeNode node, IFormatter formatter, IValueStore<string, IHierarchyNode> labelsByKey)
        {
            if ((node._getChildren().Count == 0))
            {
                return;
            }
            if (!DoubleHelper.isFinite((double)node._range._min.Value) || !DoubleHelper.isFinite((double)node._range._max.Value) || node.Keys.Count <= 0)
            {
                return;
            }

            double start = Math.Max((double)node._range._min.Value, this._scaleModel._scale.niceMin());
            double end = Math.Min((double)node._range._max.Value, this._scaleModel._scale.niceMax());
            double value = (start + end) / 2;
            var keys = node.Keys;
            string text = AxisLabelBuilder.defaultAxisLabelBuilder().buildLabel(this, formatter, keys[keys.Count - 1], keys);
            var parentLabel = this.CreateLabelNode(text, value, keys);
            labelsByKey._set(ArrayExtensions.Join(keys, TextResources.DecodeText("", 58932)), parentLabel);

            // Only children already in the index get this label as parent; a child whose key
            // string is absent stays parentless and drops out of the higher levels.
            foreach (var child in node._getChildren())
            {
                var childKey = ArrayExtensions.Join(child.Keys, TextResources.DecodeText("", 58932));
                if (labelsByKey._has(childKey))
                {
                    labelsByKey._get(childKey)._setParent(parentLabel);
                }
            }
        }

        /// <summary>
        /// Climbs one generation at a time. It collects the distinct parents of the given labels by
        /// id, in order of first appearance, appends them as a new level and recurses on that
        /// level. It stops at the first level in which no label has a parent. Example: four month
        /// labels under two quarter labels under one year label add the level of the two quarters
        /// and then the level holding the year.
        /// </summary>
        private void CollectParentGroups(List<IHierarchyNode> group)
        {
            var parentCandidates = new List<IHierarchyNode>();
            var visited = new IValueStore<string, IHierarchyNode>();
            foreach (var viewWithKeys in group)
            {
                var parentLabel = viewWithKeys._getParent();
                if (parentLabel == null)
                {
                    continue;
                }
                if (!visited._has(parentLabel.GetId()))
                {
                    parentCandidates.Add(parentLabel);
                    visited._set(parentLabel.GetId(), parentLabel);
                }
            }

            if ((parentCandidates.Count > 0))
            {
                this.labelGroups.Add(parentCandidates);
                this.CollectParentGroups(parentCandidates);
            }
        }

        protected List<IRotateLineProvider> GetTickLines()
        {
            return this.tickLines;
        }

        /// <summary>
        /// Each tick label receives the word-wrap separators of the current label layout policy, so
        /// measuring and wrapping follow that policy.
        /// </summary>
        protected override TickLabelView CreateTickLabel(string text, double value, AggregateValue key, List<AggregateValue> keys)
        {
            return new AxisTickLabel(this, text, value, key, keys, this.labelLayoutPolicy._wordWrapSeparators());
        }

        /// <summary>
        /// Horizontal axes keep the title's default text angle. Vertical axes get one of two
        /// loader-defined angles, depending on whether the axis sits at the Near position.
        /// </summary>
        protected override IAxisTitleView CreateTitleView()
        {
            var title = new TitleLayout(this);
            if ((this.GetOrientation() == Orientation.Vertical))
            {
                if ((this._position() != AxisPosition.Near))
                {
                    title._setTextAngle((double)ChartDataLoader.GetIntValue(31));
                }
                else
                {
                    title._setTextAngle((double)ChartDataLoader.GetIntValue(30));
                }
            }
            return title;
        }

        protected ILinePointView CreateAxisLine()
        {
            return new AxisLineView(this);
        }

        /// <summary>
        /// Virtual so derived axes can create another group label type; the base passes null as the
        /// last constructor argument.
        /// </summary>
        protected virtual IHierarchyNode CreateLabelNode(string text, double value, List<AggregateValue> keys)
        {
            return new CompositeLabel(this, text, (AggregateValue)value, keys, null);
        }

        /// <summary>
        /// Combines the forced height and maximum height options against the reference value. With
        /// both set it returns the smaller, with one set it returns that one, and with neither it
        /// returns the value itself. Example: maxHeight 0.5 as a percentage and height 120 px with
        /// value 200 give min(120, 100) = 100.
        /// </summary>
        public double _getSuggestHeight(double value)
        {
            double? maxHeight = this._getForceMaxHeight(value);
            double? height = this._getForceHeight(value);
            if (maxHeight.HasValue && height.HasValue)
            {
                return MathHelper.min(new double?[] { height, maxHeight });
            }
            if (height.HasValue)
            {
                return height.Value;
            }
            if (maxHeight.HasValue)
            {
                return maxHeight.Value;
            }
            return value;
        }

        /// <summary>
        /// A percentage option multiplies the reference value by its own value, and a pixel option
        /// is returned as is. A missing option or any other dimension type gives null. Example:
        /// percentage 0.25 on a value of 400 gives 100.
        /// </summary>
        public double? _getForceMaxHeight(double value)
        {
            double? result = null;
            Dimension option = this.axisDefinition._option.maxHeight;
            if (option != null)
            {
                if (option.type == DimensionType.Percentage)
                {
                    result = option.value * value;
                }
                else if (option.type == DimensionType.Pixel)
                {
                    result = option.value;
                }
            }
            return result;
        }

        /// <summary>
        /// Applies the same percentage and pixel rules as _getForceMaxHeight, but to the height
        /// option.
        /// </summary>
        public double? _getForceHeight(double value)
        {
            double? result = null;
            Dimension option = this.axisDefinition._option.height;
            if (option != null)
            {
                if (option.type == DimensionType.Percentage)
                {
                    result = option.value * value;
                }
                else if (option.type == DimensionType.Pixel)
                {
                    result = option.value;
                }
            }
            return result;
        }

        /// <summary>
        /// Width counterpart of _getSuggestHeight, using the width and maxWidth options with the
        /// same precedence: the smaller of the two when both are set, otherwise whichever exists,
        /// otherwise the value.
        /// </summary>
        public double _getSuggestWidth(double value)
        {
            double? maxWidth = this._getForceMaxWidth(value);
            double? width = this._getForceWidth(value);
            if (maxWidth.HasValue && width.HasValue)
            {
                return MathHelper.min(new double?[] { width, maxWidth });
            }
            if (width.HasValue)
            {
                return width.Value;
            }
            if (maxWidth.HasValue)
            {
                return maxWidth.Value;
            }
            return value;
        }

        /// <summary>
        /// Reads the maxWidth option: a percentage scales the reference value, a pixel value is
        /// returned directly, and anything else gives null.
        /// </summary>
        public double? _getForceMaxWidth(double value)
        {
            double? result = null;
            Dimension option = this.axisDefinition._option.maxWidth;
            if (option != null)
            {
                if (option.type == DimensionType.Percentage)
                {
                    result = option.value * value;
                }
                else if (option.type == DimensionType.Pixel)
                {
                    result = option.value;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the width option under the same rules as the other forced dimensions.
        /// </summary>
        public double? _getForceWidth(double value)
        {
            double? result = null;
            Dimension option = this.axisDefinition._option.width;
            if (option != null)
            {
                if (option.type == DimensionType.Percentage)
                {
                    result = option.value * value;
                }
                else if (option.type == DimensionType.Pixel)
                {
                    result = option.value;
                }
            }
            return result;
        }

        /// <summary>
        /// Only a visible axis line wider than one unit reserves space; an unset width, a width of
        /// exactly 1 or a hidden line give 0. Example: strokeWidth 3 returns 3, and strokeWidth 1
        /// returns 0.
        /// </summary>
        protected double GetAxisLineWidth()
        {
            if (this.IsAxisLineVisible())
            {
                double? strokeWidth = this.axisDefinition._option.lineStyle.strokeWidth;
                if (strokeWidth.HasValue && strokeWidth > 1)
                {
                    return strokeWidth.Value;
                }
            }
            return 0;
        }

        /// <summary>
        /// Labels are hidden only when no dimension has an encoding definition and the axis has no
        /// label views at all; one encoded dimension is enough to keep them. Because the label
        /// check calls _labelViews, it can build the label groups as a side effect.
        /// </summary>
        protected bool ShouldHideLabels()
        {
            bool hide = false;
            bool noEncoding = true;
            foreach (var dimension in this._getDimensions())
            {
                if (dimension._getDefinition() != null && dimension._getDefinition()._getEncodingDefinition() != null)
                {
                    noEncoding = false;
                    break;
                }
            }
            if (noEncoding && this._labelViews().Count == 0)
            {
                hide = true;
            }
            return hide;
        }

        /// <summary>
        /// Across-axis space taken by the axis line in front of the labels; it equals
        /// GetAxisLineWidth, and neither the surface nor the size affects it.
        /// </summary>
        protected double GetLabelBreadth(IRenderSurface surface, ISize size)
        {
            return this.GetAxisLineWidth();
        }

        /// <summary>
        /// Space taken by tick marks: the longer of the major and minor tick lengths, capped by the
        /// available height on horizontal axes or width on vertical ones, with a negative available
        /// size counted as 0. Example: major 6, minor 3 and available height 4 give 4.
        /// </summary>
        protected double GetLabelSpan(IRenderSurface surface, ISize size)
        {
            double majorTickLength = this.GetTickLength(this.GetMajorTickMark(), this.GetMajorTickSize());
            double minorTickLength = this.GetTickLength(this.GetMinorTickMark(), this.GetMinorTickSize());
            double span = Math.Max(majorTickLength, minorTickLength);
            if (size != null)
            {
                if (this.GetOrientation() == Orientation.Horizontal)
                {
                    span = Math.Min(span, size.height > 0 ? size.height : 0);
                }
                else
                {
                    span = Math.Min(span, size.width > 0 ? size.width : 0);
                }
            }
            return span;
        }

        /// <summary>
        /// Divides the along-axis extent evenly among labelCount labels, and swaps the two sides
        /// for any non-zero angle, where a rotated label's length runs across the axis. Example for
        /// a horizontal axis 300 wide and 40 high with 6 labels: at angle 0 the box is 50 by 40,
        /// and at any other angle it is 40 by 50.
        /// </summary>
        private ISize FitLabelSize(ISize available, ISize textSize, double labelCount, double angle)
        {
            double alongAxis = 0;
            double acrossAxis = 0;
            if (this.GetOrientation() == Orientation.Vertical)
            {
                alongAxis = available.height;
                acrossAxis = available.width / labelCount;
            }
            else
            {
                alongAxis = available.width / labelCount;
                acrossAxis = available.height;
            }

            if (angle == 0)
            {
                return new RegionSize(alongAxis, acrossAxis);
            }
            return new RegionSize(acrossAxis, alongAxis);
        }

        /// <summary>
        /// The tick label layout policy returns the combined bounding size of all major tick labels
        /// within the given size.
        /// </summary>
        protected ISize MeasureLabelsBounds(IRenderSurface surface, ISize size)
        {
            return this.tickLabelLayoutPolicy._measure(this, this._majorTickLabelViews(), this.labelLayoutPolicy, surface, size);
        }

        /// <summary>
        /// Measures each group level as one row. For every label in the row it takes the
        /// across-axis extent of the rotated box plus padding and keeps the largest. Horizontal
        /// axes use w·|sin| + h·|cos|, and vertical ones use w·|cos| + h·|sin|. Example on a
        /// horizontal axis: a 40 by 10 label at 90° with padding 4 gives 40 + 0 + 4 = 44. Each row
        /// extent is appended to labelSizes and added to the total.
        /// </summary>
        protected double MeasureLabelRows(IRenderSurface surface, ISize size)
        {
            var groups = this.GetLabelGroups();
            if ((groups.Count == 0))
            {
                return 0;
            }
            // Wrapping the style changes in beginTransform and restoreTransform returns the
            // surface to the caller's text settings afterwards.
            surface.beginTransform();
            var angles = this.GetLabelAngles();
            double total = 0;
            double padding = this.axisDefinition._getDefaultLabelPadding() * 2;
            ChartOptionConverter._applyTextStyleOption(surface, this.GetLabelStyle());

            for (int level = 0; level < groups.Count; level += 1)
            {
                double rowSize = 0;
                double angle = 0;
                // Angles are given per level; a level beyond the end of the angle list, or with a
                // null angle, is measured at 0.
                if (angles.Count > level)
                {
                    double? levelAngle = angles[level];
                    if (levelAngle.HasValue)
                    {
                        angle = levelAngle.Value;
                    }
                }

                var labelsInSameGroup = groups[level];
                foreach (var label in labelsInSameGroup)
                {
                    ISize availableSize = null;
                    // Only labels that can overflow get a constrained box; other labels measure at
                    // natural size with a null available size. When MeasureLabelBox gives no box,
                    // the full size less the padding is used.
                    if (label._textOverflow() != TextOverflow.None)
                    {
                        availableSize = this.MeasureLabelBox(surface, size, label, labelsInSameGroup.Count, angle);
                        if ((availableSize == null))
                        {
                            availableSize = size.clone();
                            availableSize.height -= padding;
                        }
                    }
                    var labelSize = label._measure(surface, availableSize).Size;
                    double radians = angle * Math.PI / 180;
                    if (this.GetOrientation() == Orientation.Horizontal)
                    {
                        rowSize = Math.Max(labelSize.width * Math.Abs(Math.Sin(radians)) + labelSize.height * Math.Abs(Math.Cos(radians)) + padding, rowSize);
                    }
                    else
                    {
                        rowSize = Math.Max(labelSize.width * Math.Abs(Math.Cos(radians)) + labelSize.height * Math.Abs(Math.Sin(radians)) + padding, rowSize);
                    }
                }
                this.labelSizes.Add(rowSize);
                total += rowSize;
            }

            double result = total;
            // With labels turned off, the rows take no space unless group grid marks are Outside
            // or Cross. The row extents remain in labelSizes either way and still feed group tick
            // line lengths.
            if (this._labels() == AxisPosition.None && (this.GetGroupGridMark() == TickMark.None || this.GetGroupGridMark() == TickMark.Inside))
            {
                result = 0;
            }
            surface.restoreTransform();
            return result;
        }

        /// <summary>
        /// Takes space only when labels are shown and the unit label has non-empty text; otherwise
        /// the size is 0 by 0.
        /// </summary>
        protected virtual ISize MeasureAxisCaption(IRenderSurface surface, ISize size)
        {
            var unitLabelView = this.GetUnitLabelView();
            if (this._labels() == AxisPosition.None)
            {
                return new RegionSize(0, 0);
            }
            if (unitLabelView != null && unitLabelView._getOption().text != null && unitLabelView._getOption().text != "")
            {
                return unitLabelView._measure(surface, size).Size;
            }
            return new RegionSize(0, 0);
        }

        /// <summary>
        /// Measures the title with the title text style applied inside a transform; an axis without
        /// a title gives 0 by 0.
        /// </summary>
        protected ISize MeasureTitleSize(IRenderSurface surface, ISize size)
        {
            var titleView = this._titleView();
            if ((titleView == null))
            {
                return new RegionSize(0, 0);
            }
            surface.beginTransform();
            ChartOptionConverter._applyTextStyleOption(surface, this.GetTitleStyle());
            var measureInfo = titleView._measure(surface, size);
            surface.restoreTransform();
            return measureInfo.Size;
        }

        /// <summary>
        /// Returns the title's across-axis extent: its height on horizontal axes and its width on
        /// vertical ones, or 0 without a title. A null size is passed on to the title's measure
        /// unchanged.
        /// </summary>
        public double _getTitleHeight(IRenderSurface surface, ISize size = null)
        {
            var titleView = this._titleView();
            if ((titleView == null))
            {
                return 0;
            }
            surface.beginTransform();
            ChartOptionConverter._applyTextStyleOption(surface, this.GetTitleStyle());
            var measureInfo = titleView._measure(surface, size);
            surface.restoreTransform();
            if (this.GetOrientation() == Orientation.Horizontal)
            {
                return measureInfo.Size.height;
            }
            return measureInfo.Size.width;
        }

        /// <summary>
        /// Measures one tick label in the space left after the axis line and the tick marks. The
        /// size argument is reduced in place, so a caller reusing that object sees the smaller
        /// values. Styles are applied in the order general style, text style, label style.
        /// </summary>
        public ISize _measureLabelSize(IRenderSurface surface, ISize size, TickLabelView textView)
        {
            surface.beginTransform();
            ChartOptionConverter._applyStyleOption(surface, this.GetStyle());
            ChartOptionConverter._applyTextStyleOption(surface, this.GetTextStyle());
            ChartOptionConverter._applyTextStyleOption(surface, this.GetLabelStyle());

            bool isHorizontal = this.GetOrientation() == Orientation.Horizontal;
            double breadth = this.GetLabelBreadth(surface, size);
            if (isHorizontal)
            {
                size.height -= breadth;
            }
            else
            {
                size.width -= breadth;
            }
            double span = this.GetLabelSpan(surface, size);
            if (isHorizontal)
            {
                size.height -= span;
            }
            else
            {
                size.width -= span;
            }

            var result = this.tickLabelLayoutPolicy._calculateLabelSize(this, textView, this.labelLayoutPolicy, surface, size);
            surface.restoreTransform();
            return result;
        }

        /// <summary>
        /// Reduces the given size in place in the same way as _measureLabelSize, then asks the
        /// layout policy for the largest size among all major tick labels.
        /// </summary>
        public ISize _measureMaxLabelSize(IRenderSurface surface, ISize size)
        {
            surface.beginTransform();
            ChartOptionConverter._applyStyleOption(surface, this.GetStyle());
            ChartOptionConverter._applyTextStyleOption(surface, this.GetTextStyle());
            ChartOptionConverter._applyTextStyleOption(surface, this.GetLabelStyle());

            bool isHorizontal = this.GetOrientation() == Orientation.Horizontal;
            double breadth = this.GetLabelBreadth(surface, size);
            if (isHorizontal)
            {
                size.height -= breadth;
            }
            else
            {
                size.width -= breadth;
            }
            double span = this.GetLabelSpan(surface, size);
            if (isHorizontal)
            {
                size.height -= span;
            }
            else
            {
                size.width -= span;
            }

            var result = this.tickLabelLayoutPolicy._calculateMaxLabelSize(this, this._majorTickLabelViews(), this.labelLayoutPolicy, surface, size);
            surface.restoreTransform();
            return result;
        }

        /// <summary>
        /// Maps the axis position to a side. None gives Center; a horizontal axis at Near gives
        /// Bottom and at any other position Top; a vertical axis at Near gives Left and otherwise
        /// Right. An orientation that is neither gives Center.
        /// </summary>
        public Position getViewPosition()
        {
            if ((this._position() == AxisPosition.None))
            {
                return Position.Center;
            }

            if ((this.GetOrientation() == Orientation.Horizontal))
            {
                return (this._position() != AxisPosition.Near ? Position.Top : Position.Bottom);
            }
            else if ((this.GetOrientation() == Orientation.Vertical))
            {
                return (this._position() != AxisPosition.Near ? Position.Right : Position.Left);
            }
            return Position.Center;
        }

        /// <summary>
        /// Applies the same mapping to the labels setting. None gives Center, and an unset setting
        /// falls back to the axis side from getViewPosition.
        /// </summary>
        public virtual Position getLabelPosition()
        {
            var labels = this._labels();
            if ((labels == AxisPosition.None))
            {
                return Position.Center;
            }

            if (!labels.HasValue)
            {
                return this.getViewPosition();
            }

            if ((this.GetOrientation() == Orientation.Horizontal))
            {
                return (labels.GetValueOrDefault() != AxisPosition.Near ? Position.Top : Position.Bottom);
            }
            else if ((this.GetOrientation() == Orientation.Vertical))
            {
                return (labels.GetValueOrDefault() != AxisPosition.Near ? Position.Right : Position.Left);
            }
            return Position.Center;
        }

        /// <summary>
        /// In the first pass, each visible label that has a shape hides the later labels for as
        /// long as they keep intersecting it. The scan stops at the first later label that does not
        /// intersect or has no shape. Example: if A overlaps B and C but not D, then B and C are
        /// hidden and E is never compared with A. Labels already hidden are skipped as the first
        /// label of a comparison, so they hide nothing. The second pass runs only when the render
        /// state asks for overlap checking.
        /// </summary>
        protected void HideOverlappingLabels(IRenderState renderState)
        {
            var views = this._labelViews();

            for (var i = 0; i < views.Count; i += 1)
            {
                var m = views[i];
                if ((m == null))
                {
                    continue;
                }

                if ((!m._isVisible()))
                {
                    continue;
                }

                if ((m._getRotatedRectangle() == null))
                {
                    continue;
                }

                for (var j = i + 1; j < views.Count; j += 1)
                {
                    var y = views[j];

                    if ((y == null))
                    {
                        break;
                    }

                    if ((y._getRotatedRectangle() == null))
                    {
                        break;
                    }

                    if (!GeometryUtils._whetherIntersect(m._getRotatedRectangle(), y._getRotatedRectangle()))
                    {
                        break;
                    }

                    y._visible = false;
                }
            }

            if ((renderState._checkOverlap))
            {
                renderState._tmpAxisLabels = new List<RotatedShape>();
                for (var i = 0; i < views.Count; i += 1)
                {
                    var m = views[i];
                    if ((m == null))
                    {
                        continue;
                    }

                    if ((!m._isVisible()))
                    {
                        continue;
                    }

                    if ((m._getRotatedRectangle() == null))
                    {
                        continue;
                    }

                    // Labels for which IsLabelPlaceable returns true are hidden here. The shapes
                    // of the others are collected and then appended to the render state's shared
                    // axis label list, so axes laid out later see them.
                    if (this.IsLabelPlaceable(renderState, m._getRotatedRectangle(), this.GetOverlappingLabels()))
                    {
                        m._visible = false;
                    }
                    else
                    {
                        renderState._tmpAxisLabels.Add(m._getRotatedRectangle());
                    }
                }

                foreach (var tempRect in renderState._tmpAxisLabels)
                {
                    renderState._axisLabels.Add(tempRect);
                }

                renderState._tmpAxisLabels = new List<RotatedShape>();
            }
        }

        /// <summary>
        /// Reports whether any two major tick labels intersect, without changing anything. Unlike
        /// HideOverlappingLabels, it compares every later label, skipping null or shapeless ones
        /// instead of stopping, and does not check whether the second label is visible.
        /// </summary>
        public bool _isLabelViewsOverlapped()
        {
            var views = this._majorTickLabelViews();

            for (var i = 0; i < views.Count; i += 1)
            {
                IAxisLabelView m = views[i];
                if ((m == null))
                {
                    continue;
                }

                if ((!m._isVisible()))
                {
                    continue;
                }

                if ((m._getRotatedRectangle() == null))
                {
                    continue;
                }

                for (var j = i + 1; j < views.Count; j += 1)
                {
                    IAxisLabelView y = views[j];

                    if ((y == null))
                    {
                        continue;
                    }

                    if ((y._getRotatedRectangle() == null))
                    {
                        continue;
                    }

                    if (GeometryUtils._whetherIntersect(m._getRotatedRectangle(), y._getRotatedRectangle()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public double _getLayoutCount()
        {
            return this.labelLayoutPolicy._layoutCount();
        }

        /// <summary>
        /// The label layout policy derives the angle from the automatic angle value.
        /// </summary>
        public double _autoChangeAngle()
        {
            return this.labelLayoutPolicy._autoChangeAngle(this._autoAngle);
        }

        /// <summary>
        /// The label layout policy picks the overflow mode that matches the corrected angle.
        /// </summary>
        public TextOverflow? _autoChangeOverflow()
        {
            return this.labelLayoutPolicy._autoOverflow(this._getCorrectAngle());
        }

        /// <summary>
        /// Returns the box an overflowing label may use, or null when its overflow is None or when
        /// it wraps but cannot wrap inside that box. Padding runs across the axis: left plus right
        /// on vertical axes, top plus bottom on horizontal ones, or twice the default when the
        /// style has none. On vertical axes the size is swapped first, so height is always the
        /// across-axis extent when the padding is subtracted.
        /// </summary>
        protected ISize MeasureLabelBox(IRenderSurface surface, ISize size, IAxisLabelView label, double labelCount, double angle)
        {
            bool isHorizontal = this.GetOrientation() == Orientation.Horizontal;
            double padding = 0;
            PaddingOption3 labelPadding = this.GetLabelStyle().padding;
            if ((this.GetOrientation() == Orientation.Vertical))
            {
                padding = labelPadding == null ? this.axisDefinition._getDefaultLabelPadding() * 2 : labelPadding.left.value + labelPadding.right.value;
            }
            else if ((this.GetOrientation() == Orientation.Horizontal))
            {
                padding = labelPadding == null ? this.axisDefinition._getDefaultLabelPadding() * 2 : labelPadding.top.value + labelPadding.bottom.value;
            }

            ISize result = null;
            if (label._textOverflow() == TextOverflow.None)
            {
                return result;
            }

            var textSize = label._measure(surface, null).Size;
            ISize available = isHorizontal ? size.clone() : new RegionSize(size.height, size.width);
            available.height -= padding;
            result = this.FitLabelSize(available, textSize, labelCount, angle);
            if (label._textOverflow() == TextOverflow.Wrap && !label._canLabelWrap(this.labelLayoutPolicy, surface, result))
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Virtual layout step; the base passes the major tick labels, the target rectangle and the
        /// render state to the tick label layout policy.
        /// </summary>
        protected virtual void LayoutLabels(IRenderSurface surface, IRectangle rect, IRenderState renderState)
        {
            var labelViews = this._majorTickLabelViews();
            this.tickLabelLayoutPolicy._layout(this, labelViews, this.labelLayoutPolicy, surface, rect, renderState);
        }

        /// <summary>
        /// True only when the axis is at Near and the labels setting is not Far. A Far setting
        /// always wins, and an unset one follows the axis position.
        /// </summary>
        protected bool IsLabelAboveAxis()
        {
            bool isNear = this._position() == AxisPosition.Near;
            var labels = this._labels();
            if (labels.GetValueOrDefault() == AxisPosition.Far)
            {
                isNear = false;
            }
            return isNear;
        }

        /// <summary>
        /// Gap between the axis and its labels. Without label style padding it is the default
        /// padding. Otherwise it is the padding edge picked by IsLabelAboveAxis: top or bottom on
        /// horizontal axes, right or left on vertical ones.
        /// </summary>
        protected double GetLabelPaddingOffset()
        {
            bool isHorizontal = this.GetOrientation() == Orientation.Horizontal;
            double offset = this._getDefinition()._getDefaultLabelPadding();
            PaddingOption3 padding = this.GetLabelStyle().padding;
            bool isNear = this.IsLabelAboveAxis();
            if (padding == null)
            {
                return offset;
            }

            if (isHorizontal)
            {
                offset = isNear ? padding.top.value : padding.bottom.value;
            }
            else
            {
                offset = isNear ? padding.right.value : padding.left.value;
            }
            return offset;
        }

        /// <summary>
        /// Builds the unrotated box of a label anchored at its left edge. Angles below a
        /// loader-defined threshold centre the box vertically on the point. Positive angles put the
        /// point at the bottom-left corner and negative ones at the top-left. At ±90° or beyond it
        /// delegates to the bottom or top anchor with angle 0, which ends the delegation after one
        /// step. Example: point (10,50), size 30 by 20 and angle 0 give a rectangle at (10,40)
        /// sized 30 by 20.
        /// </summary>
        private IRectangle GetRectFromLeftPoint(IPoint point, ISize size, double angle)
        {
            if (Math.Abs(angle) < ChartDataLoader.GetDoubleValue(52))
            {
                return new Rectangle(point.X, point.Y - size.height / 2, size.width, size.height);
            }
            if (angle > 0)
            {
                if (angle >= 90)
                {
                    return this.GetRectFromBottomPoint(point, size, 0);
                }
                return new Rectangle(point.X, point.Y - size.height, size.width, size.height);
            }
            if (angle <= -90)
            {
                return this.GetRectFromTopPoint(point, size, 0);
            }
            return new Rectangle(point.X, point.Y, size.width, size.height);
        }

        /// <summary>
        /// Mirror of GetRectFromLeftPoint with the point on the right edge. Near-zero angles centre
        /// the box vertically. Positive angles put the point at the top-right corner and negative
        /// ones at the bottom-right. At 90° or more it delegates to the top anchor, and at -90° or
        /// less to the bottom anchor.
        /// </summary>
        private IRectangle GetRectFromRightPoint(IPoint point, ISize size, double angle)
        {
            if (Math.Abs(angle) < ChartDataLoader.GetDoubleValue(52))
            {
                return new Rectangle(point.X - size.width, point.Y - size.height / 2, size.width, size.height);
            }
            if (angle > 0)
            {
                if (angle >= 90)
                {
                    return this.GetRectFromTopPoint(point, size, 0);
                }
                return new Rectangle(point.X - size.width, point.Y, size.width, size.height);
            }
            if (angle <= -90)
            {
                return this.GetRectFromBottomPoint(point, size, 0);
            }
            return new Rectangle(point.X - size.width, point.Y - size.height, size.width, size.height);
        }

        /// <summary>
        /// Anchor on the top edge. Near-zero angles centre the box horizontally under the point.
        /// Positive angles put the point at the top-left corner and negative ones at the top-right.
        /// At ±90° or beyond it hands over to the left or right anchor with angle 0.
        /// </summary>
        private IRectangle GetRectFromTopPoint(IPoint point, ISize size, double angle)
        {
            if (Math.Abs(angle) < ChartDataLoader.GetDoubleValue(52))
            {
                return new Rectangle(point.X - size.width / 2, point.Y, size.width, size.height);
            }
            if (angle > 0)
            {
                if (angle >= 90)
                {
                    return this.GetRectFromLeftPoint(point, size, 0);
                }
                return new Rectangle(point.X, point.Y, size.width, size.height);
            }
            if (angle <= -90)
            {
                return this.GetRectFromRightPoint(point, size, 0);
            }
            return new Rectangle(point.X - size.width, point.Y, size.width, size.height);
        }

        /// <summary>
        /// Anchor on the bottom edge. Near-zero angles centre the box horizontally above the point.
        /// Positive angles put the point at the bottom-right corner and negative ones at the
        /// bottom-left. At ±90° or beyond it hands over to the right or left anchor with angle 0.
        /// </summary>
        private IRectangle GetRectFromBottomPoint(IPoint point, ISize size, double angle)
        {
            if (Math.Abs(angle) < ChartDataLoader.GetDoubleValue(52))
            {
                return new Rectangle(point.X - size.width / 2, point.Y - size.height, size.width, size.height);
            }
            if (angle > 0)
            {
                if (angle >= 90)
                {
                    return this.GetRectFromRightPoint(point, size, 0);
                }
                return new Rectangle(point.X - size.width, point.Y - size.height, size.width, size.height);
            }
            if (angle <= -90)
            {
                return this.GetRectFromLeftPoint(point, size, 0);
            }
            return new Rectangle(point.X, point.Y - size.height, size.width, size.height);
        }

        /// <summary>
        /// Positions the axis line along one edge of the axis rectangle: the right edge of a Near
        /// vertical axis, the left edge of any other vertical axis, the top edge of a Near
        /// horizontal axis and the bottom edge otherwise. The line is inset by half its width so
        /// its stroke stays inside the rectangle; when an actual origin is set it sits on the edge
        /// itself. Example: right edge 100 and line width 4 give x = 98.
        /// </summary>
        protected virtual void ReserveLabelWidth(IRenderSurface surface, IRectangle rect, IRenderState renderState)
        {
            double? origin = this._getAcutalOrigin();
            double offset = origin.HasValue ? 0 : this.GetAxisLineWidth() * 0.5;
            bool isVertical = this.GetOrientation() == Orientation.Vertical;
            bool isNear = this._position() == AxisPosition.Near;
            surface.beginTransform();
            StyleBuilder._applyStyle(surface, this.GetAxisLineStyle());
            ChartOptionConverter._applyLineStyleFromStyleOption(surface, this.GetLineStyle());

            if (isVertical)
            {
                var x = isNear ? rect.right - offset : rect.Left + offset;
                this.axisLine._startPoint = new Point2D(x, rect.Top);
                this.axisLine._endPoint = new Point2D(x, rect.bottom);
            }
            else
            {
                var y = isNear ? rect.Top + offset : rect.bottom - offset;
                this.axisLine._startPoint = new Point2D(rect.Left, y);
                this.axisLine._endPoint = new Point2D(rect.right, y);
            }
            this.axisLine._setWidth(this.GetAxisLineWidth());
            surface.restoreTransform();
        }

        /// <summary>
        /// Creates a tick view for every major tick and then every minor tick whose scale position
        /// is a number, appending them to the tick lists that OnBeforeLayout cleared. Ticks with no
        /// position or a NaN position are skipped. Each tick starts at the offset that GetTickStart
        /// gives for its mark type and runs for its own tick length.
        /// </summary>
        protected virtual void LayoutTicks(IRenderSurface surface, IRectangle rect, IRenderState renderState)
        {
            bool isNear = this._position() == AxisPosition.Near;
            bool isHorizontal = this.GetOrientation() == Orientation.Horizontal;
            double majorTickSize = this.GetMajorTickSize();
            double majorTickLength = this.GetTickLength(this.GetMajorTickMark(), this.GetMajorTickSize());
            double minorTickLength = this.GetTickLength(this.GetMinorTickMark(), this.GetMinorTickSize());
            double minorTickSize = this.GetMinorTickSize();
            double lineWidth = this.GetAxisLineWidth();

            foreach (var majorTick in this._scaleModel._scale._getMajorTicks())
            {
                double? value = this._scaleModel._value(majorTick);
                if (value.HasValue && !DoubleHelper.isNaN(value))
                {
                    double start = this.GetTickStart(lineWidth, true, isHorizontal, isNear);
                    var rotateLine = this.CreateTickRotateLine(isHorizontal, value.Value, start, rect, majorTickLength, majorTickSize, isNear);
                    var tickView = this.CreateTickLine(majorTick, rotateLine);
                    if (tickView != null)
                    {
                        this.GetMajorTickViews().Add(tickView);
                    }
                }
            }

            foreach (var minorTick in this._scaleModel._scale._getMinorTicks())
            {
                double? value = this._scaleModel._value(minorTick);
                if (value.HasValue && !DoubleHelper.isNaN(value))
                {
                    double start = this.GetTickStart(lineWidth, false, isHorizontal, isNear);
                    var rotateLine = this.CreateTickRotateLine(isHorizontal, value.Value, start, rect, minorTickLength, minorTickSize, isNear);
                    var tickView = this.CreateTickLine(minorTick, rotateLine);
                    if (tickView != null)
                    {
                        this.GetMinorTickViews().Add(tickView);
                    }
                }
            }
        }

        /// <summary>
        /// Horizontal ticks are anchored at (position, start) and turned by 0 on the Near side or
        /// by π otherwise. Vertical ticks are anchored at (start, position) and turned by +π/2 or
        /// −π/2. The length is capped by the rectangle's across-axis size, and the remaining
        /// argument is tickSize minus tickLength.
        /// </summary>
        private AxisLabelView2 CreateTickRotateLine(bool isHorizontal, double value, double start, IRectangle rect, double tickLength, double tickSize, bool isNear)
        {
            if (isHorizontal)
            {
                return new AxisLabelView2(value, start, Math.Min(rect.height, tickLength), tickSize - tickLength, isNear ? 0 : Math.PI);
            }
            return new AxisLabelView2(start, value, Math.Min(rect.width, tickLength), tickSize - tickLength, Math.PI / 2 * (isNear ? 1 : -1));
        }

        /// <summary>
        /// Chooses the start offset for a major or minor tick from that tick's mark type and the
        /// axis orientation.
        /// </summary>
        private double GetTickStart(double lineWidth, bool isMajor, bool isHorizontal, bool isNear)
        {
            double start = 0;
            if (isMajor)
            {
                if (isHorizontal)
                {
                    start = this.GetHorizontalTickStart(this.GetMajorTickMark(), lineWidth, isNear);
                }
                else
                {
                    start = this.GetVerticalTickStart(this.GetMajorTickMark(), lineWidth, isNear);
                }
            }
            else
            {
                if (isHorizontal)
                {
                    start = this.GetHorizontalTickStart(this.GetMinorTickMark(), lineWidth, isNear);
                }
                else
                {
                    start = this.GetVerticalTickStart(this.GetMinorTickMark(), lineWidth, isNear);
                }
            }
            return start;
        }

        /// <summary>
        /// Measured from the top edge when Near and from the bottom edge otherwise. Outside marks
        /// start one full line width in, Inside marks start on the edge, and any other mark starts
        /// half a line width in. Example: top 100, line width 2, Near: Outside 102, Inside 100,
        /// other 101.
        /// </summary>
        private double GetHorizontalTickStart(TickMark tickMark, double lineWidth, bool isNear)
        {
            double start = isNear ? this._rectangle().Top + lineWidth / 2 : this._rectangle().bottom - lineWidth / 2;
            if (tickMark == TickMark.Outside)
            {
                start = isNear ? this._rectangle().Top + lineWidth : this._rectangle().bottom - lineWidth;
            }
            else if (tickMark == TickMark.Inside)
            {
                start = isNear ? this._rectangle().Top : this._rectangle().bottom;
            }
            return start;
        }

        /// <summary>
        /// Same rule for vertical axes, measured inward from the right edge when Near and from the
        /// left edge otherwise.
        /// </summary>
        private double GetVerticalTickStart(TickMark tickMark, double lineWidth, bool isNear)
        {
            double start = isNear ? this._rectangle().right - lineWidth / 2 : this._rectangle().Left + lineWidth / 2;
            if (tickMark == TickMark.Outside)
            {
                start = isNear ? this._rectangle().right - lineWidth : this._rectangle().Left + lineWidth;
            }
            else if (tickMark == TickMark.Inside)
            {
                start = isNear ? this._rectangle().right : this._rectangle().Left;
            }
            return start;
        }

        /// <summary>
        /// When the matching grid is enabled, adds a line through the whole plot rectangle at each
        /// tick's start coordinate: vertical lines for horizontal axes and horizontal lines for
        /// vertical axes. It needs plotRect and the tick views from LayoutTicks, so OnBeforeLayout
        /// runs it after both are set.
        /// </summary>
        protected void LayoutGridLines(IRenderSurface surface, IRectangle rect, IRenderState renderState)
        {
            bool isHorizontal = this.GetOrientation() == Orientation.Horizontal;
            if (this.HasMajorGrid())
            {
                foreach (var tickView in this.GetMajorTickViews())
                {
                    double tick = tickView.Tick;
                    IGridLineView gridView;
                    if (isHorizontal)
                    {
                        var startPoint = new Point2D(tickView._rotateLine.startPoint.X, this.plotRect.Top);
                        var endPoint = new Point2D(tickView._rotateLine.startPoint.X, this.plotRect.bottom);
                        gridView = this.CreateGridLine(tick, true, startPoint, endPoint);
                    }
                    else
                    {
                        var startPoint = new Point2D(this.plotRect.Left, tickView._rotateLine.startPoint.Y);
                        var endPoint = new Point2D(this.plotRect.right, tickView._rotateLine.startPoint.Y);
                        gridView = this.CreateGridLine(tick, true, startPoint, endPoint);
                    }
                    if (gridView != null)
                    {
                        this._majorGridLineViews().Add(gridView);
                    }
                }
            }

            if (this.HasMinorGrid())
            {
                foreach (var tickView in this.GetMinorTickViews())
                {
                    double tick = tickView.Tick;
                    IGridLineView gridView;
                    if (isHorizontal)
                    {
                        var startPoint = new Point2D(tickView._rotateLine.startPoint.X, this.plotRect.Top);
                        var endPoint = new Point2D(tickView._rotateLine.startPoint.X, this.plotRect.bottom);
                        gridView = this.CreateGridLine(tick, false, startPoint, endPoint);
                    }
                    else
                    {
                        var startPoint = new Point2D(this.plotRect.Left, tickView._rotateLine.startPoint.Y);
                        var endPoint = new Point2D(this.plotRect.right, tickView._rotateLine.startPoint.Y);
                        gridView = this.CreateGridLine(tick, false, startPoint, endPoint);
                    }
                    if (gridView != null)
                    {
                        this._minorGridLineViews().Add(gridView);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the label tree depth-first and adds separator lines at the bounds of each group.
        /// The positions list is shared by the whole walk, so a bound shared by two neighbouring
        /// groups gets only one line.
        /// </summary>
        protected void LayoutTickLines(IRenderSurface surface, IRectangle rect, IRenderState renderState)
        {
            var positions = new List<double>();
            this.GetLabelTree()._traverseDFS(new IndexedAction2<ISortedTreeNode>((node, level) => this.CollectTickPositions(node, level, surface, positions)));
        }

        /// <summary>
        /// The line length is the tick span plus the sum of labelSizes from index level to the end,
        /// with that sum capped by the axis thickness minus the line width and floored at 0. Both
        /// bounds are clamped to the scale's nice range. A start above the maximum, or an end below
        /// the minimum, draws nothing. Example: range [-1,3] with nice range [0,10] gives lines at
        /// 0 and 3, and a next group starting at 3 adds only its end line. Duplicates are detected
        /// by exact value.
        /// </summary>
        private void CollectTickPositions(ISortedTreeNode node, int level, IRenderSurface surface, List<double> positions)
        {
            if ((node._getChildren().Count == 0))
            {
                return;
            }
            double span = this.GetLabelSpan(surface, this._rectangle().Size);
            var sizes = ArrayExtensions.slice<double>(this.labelSizes, level);
            double length = span;
            if (sizes.Count > 0)
            {
                double labelsExtent = sizes.Sum();
                double lineWidth = this.axisLine != null ? this.axisLine._getWidth() : 0;
                if (this.GetOrientation() == Orientation.Horizontal)
                {
                    labelsExtent = Math.Min(this._rectangle().height - lineWidth, labelsExtent);
                }
                else
                {
                    labelsExtent = Math.Min(this._rectangle().width - lineWidth, labelsExtent);
                }
                length += Math.Max(0, labelsExtent);
            }

            double niceMin = this._scaleModel._scale.niceMin();
            double niceMax = this._scaleModel._scale.niceMax();
            if (!DoubleHelper.isFinite((double)node._range._min.Value) || !DoubleHelper.isFinite((double)node._range._max.Value))
            {
                return;
            }

            double start = (double)node._range._min.Value;
            if (start < niceMin)
            {
                start = niceMin;
            }
            if (start <= niceMax && positions.IndexOf(start) == -1)
            {
                var startLine = this.CreateGroupTickLine(start, length);
                if (startLine != null)
                {
                    this.GetTickLines().Add(startLine);
                    positions.Add(start);
                }
            }

            double end = (double)node._range._max.Value;
            if (end > niceMax)
            {
                end = niceMax;
            }
            if (!(end >= niceMin) || positions.IndexOf(end) != -1)
            {
                return;
            }
            var endLine = this.CreateGroupTickLine(end, length);
            if (endLine == null)
            {
                return;
            }
            this.GetTickLines().Add(endLine);
            positions.Add(end);
        }

        /// <summary>
        /// Converts the value to an axis coordinate; a value without a position produces no line.
        /// Virtual so derived axes can supply a different line type.
        /// </summary>
        protected virtual IRotateLineProvider CreateGroupTickLine(double value, double length)
        {
            double? position = this._scaleModel._value(value);
            if (position.HasValue)
            {
                var rotateLine = this.CreateGroupRotateLine(position.Value, length);
                return new RotateLineRenderer(this, rotateLine);
            }
            return null;
        }

        /// <summary>
        /// Builds a group separator starting on the axis edge on the label side. Outside lines
        /// extend outward by length, Inside lines reach inward to the plot rectangle edge, and
        /// Cross lines do both. Which of the two length arguments gets which extent depends on the
        /// side. With group grid marks off it returns null. Example, horizontal Near: axis top 100
        /// and plot top 20 give an inner length of 80.
        /// </summary>
        private AxisLabelView2 CreateGroupRotateLine(double position, double length)
        {
            if (this.GetGroupGridMark() == TickMark.None)
            {
                return null;
            }
            bool isHorizontal = this.GetOrientation() == Orientation.Horizontal;
            bool isNear = this._position() == AxisPosition.Near;
            if (this._labels().GetValueOrDefault() == AxisPosition.Far)
            {
                isNear = false;
            }

            AxisLabelView2 rotateLine = null;
            if (isHorizontal)
            {
                double outerLength = length;
                double innerLength = isNear ? this._rectangle().Top - this.plotRect.Top : this.plotRect.bottom - this._rectangle().bottom;
                if (this.GetGroupGridMark() == TickMark.Outside)
                {
                    rotateLine = isNear
                        ? new AxisLabelView2(position, this._rectangle().Top, outerLength, 0, 0)
                        : new AxisLabelView2(position, this._rectangle().bottom, 0, outerLength, 0);
                }
                else if (this.GetGroupGridMark() == TickMark.Inside)
                {
                    rotateLine = isNear
                        ? new AxisLabelView2(position, this._rectangle().Top, 0, innerLength, 0)
                        : new AxisLabelView2(position, this._rectangle().bottom, innerLength, 0, 0);
                }
                else if (this.GetGroupGridMark() == TickMark.Cross)
                {
                    rotateLine = isNear
                        ? new AxisLabelView2(position, this._rectangle().Top, outerLength, innerLength, 0)
                        : new AxisLabelView2(position, this._rectangle().bottom, innerLength, outerLength, 0);
                }
            }
            else
            {
                double outerLength = length;
                double innerLength = isNear ? this.plotRect.right - this._rectangle().right : this._rectangle().Left - this.plotRect.Left;
                if (this.GetGroupGridMark() == TickMark.Outside)
                {
                    rotateLine = isNear
                        ? new AxisLabelView2(this._rectangle().right, position, outerLength, 0, Math.PI / 2)
                        : new AxisLabelView2(this._rectangle().Left, position, 0, outerLength, Math.PI / 2);
                }
                else if (this.GetGroupGridMark() == TickMark.Inside)
                {
                    rotateLine = isNear
                        ? new AxisLabelView2(this._rectangle().right, position, 0, innerLength, Math.PI / 2)
                        : new AxisLabelView2(this._rectangle().Left, position, innerLength, 0, Math.PI / 2);
                }
                else if (this.GetGroupGridMark() == TickMark.Cross)
                {
                    rotateLine = isNear
                        ? new AxisLabelView2(this._rectangle().right, position, outerLength, innerLength, Math.PI / 2)
                        : new AxisLabelView2(this._rectangle().Left, position, innerLength, outerLength, Math.PI / 2);
                }
            }
            return rotateLine;
        }

        /// <summary>
        /// Empty hook run last in OnBeforeLayout, where derived axes can lay out extra parts.
        /// </summary>
        protected virtual void LayoutExtras(IRenderSurface surface, IRectangle rect, IRenderState renderState)
        {
        }

        /// <summary>
        /// OnBeforeLayout passes the axis's own rectangle here, even when the other layout steps
        /// use the other-side rectangle.
        /// </summary>
        protected void LayoutTitle(IRenderSurface surface, IRectangle rect, IRenderState renderState)
        {
            var titleView = this._titleView();
            if ((titleView != null))
            {
                titleView._layout(surface, rect, renderState);
            }
        }

        /// <summary>
        /// Places group labels level by level, starting with the level next to the tick labels and
        /// moving outward. For each level, labels outside the nice range are hidden, and the row
        /// thickness is the largest rotated extent plus padding. Each label is then anchored at its
        /// scale position and the current anchor. After each level the anchor moves away by the row
        /// thickness plus padding, and the available box shrinks by the row thickness.
        /// </summary>
        protected virtual void LayoutLabelGroups(IRenderSurface surface, IRectangle rect, IRenderState renderState)
        {
            surface.beginTransform();
            ChartOptionConverter._applyTextStyleOption(surface, this.GetTextStyle());
            ChartOptionConverter._applyTextStyleOption(surface, this.GetLabelStyle());
            bool isNearSide = this.IsLabelAboveAxis();
            bool isHorizontal = this.GetOrientation() == Orientation.Horizontal;
            double padding = this.axisDefinition._getDefaultLabelPadding();
            var angles = this.GetLabelAngles();
            double anchor = 0;
            // The anchor begins at the rectangle edge on the label side: top or bottom on
            // horizontal axes, right or left on vertical ones.
            if (isHorizontal)
            {
                anchor = isNearSide ? rect.Top : rect.bottom;
            }
            else
            {
                anchor = isNearSide ? rect.right : rect.Left;
            }
            ISize bboxSize = rect.Size;
            var groups = this.GetLabelGroups();

            for (int level = groups.Count - 1; level >= 0; level -= 1)
            {
                var group = groups[level];
                double angle = 0;
                if (angles.Count > level)
                {
                    double? levelAngle = angles[level];
                    if (levelAngle.HasValue)
                    {
                        angle = levelAngle.Value;
                    }
                }
                double radians = angle * Math.PI / 180;
                double niceMin = this._scaleModel._scale.niceMin();
                double niceMax = this._scaleModel._scale.niceMax();

                foreach (var child in group)
                {
                    double childValue = (double)child.value;
                    if (childValue < niceMin || childValue > niceMax)
                    {
                        child._visible = false;
                    }
                }

                double maxLabelSize = 0;
                foreach (var child in group)
                {
                    // The row thickness uses the same rotated-extent formula and angle per level
                    // as MeasureLabelRows.
                    var availableSize = this.MeasureLabelBox(surface, bboxSize, child, group.Count, angle);
                    var labelSize = child._measure(surface, availableSize).Size;
                    if (isHorizontal)
                    {
                        maxLabelSize = Math.Max(labelSize.width * Math.Abs(Math.Sin(radians)) + labelSize.height * Math.Abs(Math.Cos(radians)) + padding, maxLabelSize);
                    }
                    else
                    {
                        maxLabelSize = Math.Max(labelSize.width * Math.Abs(Math.Cos(radians)) + labelSize.height * Math.Abs(Math.Sin(radians)) + padding, maxLabelSize);
                    }
                }

                foreach (var child in group)
                {
                    // Placement uses the size stored by the measure call above, not a fresh
                    // measurement.
                    var textSize = child._textView()._getMeasureInfo().Size;
                    double value = (double)child.value;
                    if (isHorizontal)
                    {
                        double? scaleValue = this._scaleModel._value(value);
                        if (!scaleValue.HasValue || DoubleHelper.isNaN(scaleValue))
                        {
                            child._visible = false;
                        }

                        // On the label side, the label's top connecting point sits padding beyond
                        // the anchor. On the opposite side, the bottom connecting point sits
                        // padding before it, and the matching rectangle builder keeps the layout
                        // box consistent with the rotated shape.
                        if (isNearSide)
                        {
                            double textLocationAnchor = anchor + padding;
                            var textLocation = new Point2D(scaleValue.Value, textLocationAnchor);
                            child._setRotatedRectangle(RotatedShape._fromTopConnectingPoint(textLocation, textSize, radians));
                            child._setTextAngle(angle);
                            child._setTextLocation(textLocation);
                            child._layout(surface, this.GetRectFromTopPoint(textLocation, textSize, angle), renderState);
                            continue;
                        }

                        double textLocationAnchorReversed = anchor - padding;
                        var textLocationReversed = new Point2D(scaleValue.Value, textLocationAnchorReversed);
                        child._setRotatedRectangle(RotatedShape._fromBottomConnectingPoint(textLocationReversed, textSize, radians));
                        child._setTextAngle(angle);
                        child._setTextLocation(textLocationReversed);
                        child._layout(surface, this.GetRectFromBottomPoint(textLocationReversed, textSize, angle), renderState);
                        continue;
                    }

                    double? position = this._scaleModel._value(value);
                    if (!position.HasValue || DoubleHelper.isNaN(position))
                    {
                        child._visible = false;
                    }

                    // Vertical axes align labels within the row by the label alignment option.
                    // Example on the label side with anchor 300, row 40 and padding 5: Left puts
                    // the point at 255, Center at 275, and anything else at 295. On the other
                    // side, Right, Center and the default mirror this beyond the anchor.
                    HAlign? alignment = this._getDefinition()._option.labelAlignment;
                    var textLocationCenter = new Point2D(0, position.Value);
                    if (isNearSide)
                    {
                        if (alignment == HAlign.Left)
                        {
                            textLocationCenter.X = anchor - maxLabelSize - padding;
                        }
                        else if (alignment == HAlign.Center)
                        {
                            textLocationCenter.X = anchor - maxLabelSize / 2 - padding;
                        }
                        else
                        {
                            textLocationCenter.X = anchor - padding;
                        }
                    }
                    else if (alignment == HAlign.Right)
                    {
                        textLocationCenter.X = anchor + maxLabelSize + padding;
                    }
                    else if (alignment == HAlign.Center)
                    {
                        textLocationCenter.X = anchor + maxLabelSize / 2 + padding;
                    }
                    else
                    {
                        textLocationCenter.X = anchor + padding;
                    }

                    child._setTextLocation(textLocationCenter);
                    child._setTextAngle(angle);

                    // The shape's connecting point follows the alignment. Without Left, Center or
                    // Right alignment, the label hangs from its right point on the label side and
                    // from its left point otherwise, so it extends away from the anchor.
                    if (alignment == HAlign.Left)
                    {
                        child._setRotatedRectangle(RotatedShape._fromLeftConnectingPoint(textLocationCenter, textSize, radians));
                        child._layout(surface, this.GetRectFromLeftPoint(textLocationCenter, textSize, angle), renderState);
                    }
                    else if (alignment == HAlign.Center)
                    {
                        child._setRotatedRectangle(new RotatedShape(textLocationCenter.X, textLocationCenter.Y, textSize.width, textSize.height, radians));
                        child._layout(surface, new Rectangle(textLocationCenter.X - textSize.width / 2, textLocationCenter.Y - textSize.height / 2, textSize.width, textSize.height), renderState);
                    }
                    else if (alignment == HAlign.Right)
                    {
                        child._setRotatedRectangle(RotatedShape._fromRightConnectingPoint(textLocationCenter, textSize, radians));
                        child._layout(surface, this.GetRectFromRightPoint(textLocationCenter, textSize, angle), renderState);
                    }
                    else if (isNearSide)
                    {
                        child._setRotatedRectangle(RotatedShape._fromRightConnectingPoint(textLocationCenter, textSize, radians));
                        child._layout(surface, this.GetRectFromRightPoint(textLocationCenter, textSize, angle), renderState);
                    }
                    else
                    {
                        child._setRotatedRectangle(RotatedShape._fromLeftConnectingPoint(textLocationCenter, textSize, radians));
                        child._layout(surface, this.GetRectFromLeftPoint(textLocationCenter, textSize, angle), renderState);
                    }
                }

                // Moving the anchor stacks the next, outer level beyond this one. On horizontal
                // axes it moves down on the label side and up otherwise; on vertical axes it moves
                // left on the label side and right otherwise. The shrunken box limits the overflow
                // boxes of the next level.
                if (isHorizontal)
                {
                    bboxSize.height -= maxLabelSize;
                    if (isNearSide)
                    {
                        anchor += maxLabelSize + padding;
                    }
                    else
                    {
                        anchor -= maxLabelSize + padding;
                    }
                }
                else
                {
                    bboxSize.width -= maxLabelSize;
                    if (isNearSide)
                    {
                        anchor -= maxLabelSize + padding;
                    }
                    else
                    {
                        anchor += maxLabelSize + padding;
                    }
                }
            }
            surface.restoreTransform();
        }

        /// <summary>
        /// The order of steps matters. The rectangle is stored first, swapped on vertical axes. If
        /// the render state has a plot rectangle, the scale is refreshed and the cached views are
        /// cleared. The axis line and ticks are placed on the axis rectangle. Labels, groups, group
        /// tick lines, grid lines and overlap handling then run on the other-side rectangle when
        /// one is given. Grid lines need the ticks, and overlap hiding needs labels that already
        /// have shapes.
        /// </summary>
        protected override void OnBeforeLayout(IRenderSurface surface, IRectangle rect, IRenderState renderState)
        {
            var rectInfo = renderState._lineCartesianCoordinateSystemContent;
            if (this.GetOrientation() == Orientation.Vertical)
            {
                this.SetRectangle(new Rectangle(rect.Left, rect.Top, rect.height, rect.width));
            }
            else
            {
                this.SetRectangle(rect.clone());
            }

            // Without a plot rectangle, only the axis rectangle is updated and no other layout
            // takes place.
            if ((rectInfo == null))
            {
                return;
            }
            // Negative plot sizes are clamped to 0 directly on the render state's rectangle.
            if (rectInfo.width < 0)
            {
                rectInfo.width = 0;
            }
            if (rectInfo.height < 0)
            {
                rectInfo.height = 0;
            }
            this._scaleModel._scale._refresh();
            var unitLabelView = this.GetUnitLabelView();
            if ((unitLabelView != null))
            {
                unitLabelView._visible = true;
            }
            var titleView = this._titleView();
            if ((titleView != null))
            {
                titleView._visible = true;
            }
            this._majorGridLineViews().Clear();
            this._minorGridLineViews().Clear();
            this.GetMinorTickViews().Clear();
            this.GetMajorTickViews().Clear();
            this.GetTickLines().Clear();
            // Resetting the groups makes GetLabelGroups rebuild the parent labels against the
            // current tick labels; the category value cache is reset as well.
            this.labelGroups = null;
            this.categoryValueCache = null;
            this.plotRect = rectInfo;
            // Later steps work on a copy, so they cannot change the stored axis rectangle.
            rect = this._rectangle().clone();
            this.ReserveLabelWidth(surface, rect, renderState);
            this.LayoutTicks(surface, rect, renderState);

            var rectOfOtherSide = renderState._otherSideRect;
            var layoutRect = rect;
            if ((rectOfOtherSide != null))
            {
                if (this.GetOrientation() == Orientation.Vertical)
                {
                    // The other-side rectangle is swapped on vertical axes, matching the axis
                    // rectangle stored above.
                    rectOfOtherSide = new Rectangle(rectOfOtherSide.Left, rectOfOtherSide.Top, rectOfOtherSide.height, rectOfOtherSide.width);
                }
                layoutRect = rectOfOtherSide;
            }

            this.LayoutLabels(surface, layoutRect, renderState);
            this.LayoutLabelGroups(surface, layoutRect, renderState);
            this.LayoutTickLines(surface, layoutRect, renderState);
            this.LayoutGridLines(surface, layoutRect, renderState);
            this.RenderLabels(surface, layoutRect, renderState);
            this.LayoutTitle(surface, rect, renderState);
            this.LayoutExtras(surface, layoutRect, renderState);
        }

        /// <summary>
        /// Layout-time step: hides overlapping labels unless the overlap option is Show, then
        /// computes the label bounds from the resulting visibility.
        /// </summary>
        protected virtual void RenderLabels(IRenderSurface surface, IRectangle rect, IRenderState renderState)
        {
            if (this.GetOverlappingLabels() != OverlappingLabels.Show)
            {
                this.HideOverlappingLabels(renderState);
            }
            this.ComputeLabelBounds();
        }

        /// <summary>
        /// Returns the axis edge where the line is drawn (right or left on vertical axes, top or
        /// bottom on horizontal ones), but only when the resolved stroke width is positive and the
        /// stroke is not transparent; otherwise it returns null. The styles are applied inside a
        /// transform, so the surface is restored afterwards.
        /// </summary>
        public double? _getAxisLinePosition(IRenderSurface surface)
        {
            double? result = null;
            surface.beginTransform();
            StyleBuilder._applyStyle(surface, this.GetAxisLineStyle());
            ChartOptionConverter._applyLineStyleFromStyleOption(surface, this.GetLineStyle());
            bool isNear = this._position() == AxisPosition.Near;
            bool isVertical = this.GetOrientation() == Orientation.Vertical;
            double? strokeWidth = surface.strokeWidth;

            if (strokeWidth.HasValue)
            {
                strokeWidth = surface.strokeWidth;
                if (strokeWidth > 0 && !ColorUtilities._isTransparent(surface.stroke))
                {
                    if (isVertical)
                    {
                        result = (isNear ? this._rectangle().right : this._rectangle().Left);
                    }
                    else
                    {
                        result = (isNear ? this._rectangle().Top : this._rectangle().bottom);
                    }
                }
            }

            surface.restoreTransform();
            return result;
        }

        /// <summary>
        /// The clip covers the axis rectangle plus the axis line's rectangle when it has one, so a
        /// line stroke on the edge is not cut off.
        /// </summary>
        protected override IRectangle CreateClipRect()
        {
            if (this.axisLine != null && this.axisLine._rectangle() != null)
            {
                return RectangleUtil._unionOfRectangles(new IRectangle[] { this._rectangle(), this.axisLine._rectangle() });
            }
            return this._rectangle().clone();
        }

        /// <summary>
        /// Draws grid lines first, then group tick lines, tick marks, the axis line, labels, the
        /// unit label and the title, so later parts paint over earlier ones.
        /// </summary>
        protected override void RenderBody(IRenderSurface surface, IRenderState renderState)
        {
            this.RenderGridLines(surface, renderState);
            this.DrawTickLines(surface, renderState);
            this.RenderTickMarks(surface, renderState);
            this.RenderAxisLine(surface, renderState);
            this.RenderLabels(surface, renderState);
            this.RenderUnitLabel(surface, renderState);
            this.RenderTitle(surface, renderState);
        }

        /// <summary>
        /// Tick marks are skipped whenever ShouldHideLabels hides the labels.
        /// </summary>
        protected override void RenderTickMarks(IRenderSurface surface, IRenderState renderState)
        {
            if (this.ShouldHideLabels())
            {
                return;
            }
            base.RenderTickMarks(surface, renderState);
        }

        /// <summary>
        /// Draws only in a pass where the render state asks for labels, the line is visible and the
        /// axis has a position. Styles are cleared first, so nothing from an earlier draw carries
        /// over.
        /// </summary>
        protected override void RenderAxisLine(IRenderSurface surface, IRenderState renderState)
        {
            if (!renderState._renderLabel || !this.IsAxisLineVisible() || this._position() == AxisPosition.None || this.axisLine == null)
            {
                return;
            }
            surface.beginTransform();
            StyleBuilder._clearStyle(surface);
            StyleBuilder._applyStyle(surface, this.GetAxisLineStyle());
            ChartOptionConverter._applyLineStyleFromStyleOption(surface, this.GetLineStyle());
            this.ApplyAxisLineStyle(surface);
            surface.drawLine(this.axisLine._startPoint.X, this.axisLine._startPoint.Y, this.axisLine._endPoint.X, this.axisLine._endPoint.Y, null, null);
            surface.restoreTransform();
        }

        protected override void RenderLabels(IRenderSurface surface, IRenderState renderState)
        {
            if (this.ShouldHideLabels())
            {
                return;
            }
            base.RenderLabels(surface, renderState);
        }

        /// <summary>
        /// Draws only in a pass where the render state does not ask for labels, and only when both
        /// the axis and its labels have a position. The line styling is applied once for all lines.
        /// </summary>
        protected void DrawTickLines(IRenderSurface surface, IRenderState renderState)
        {
            if (renderState._renderLabel || this._position() == AxisPosition.None || this._labels() == AxisPosition.None)
            {
                return;
            }
            var lines = this.GetTickLines();
            if ((lines.Count == 0))
            {
                return;
            }
            surface.beginTransform();
            StyleBuilder._clearStyle(surface);
            StyleBuilder._applyStyle(surface, this.GetTickLineStyle());
            ChartOptionConverter._applyLineStyleFromStyleOption(surface, this.GetGroupGridStyle());
            this.ApplyAxisLineStyle(surface);
            foreach (var line in lines)
            {
                this.DrawTickLine(surface, renderState, line);
            }
            surface.restoreTransform();
        }

        /// <summary>
        /// Each line is drawn inside a named surface group. Nothing is drawn when group grid marks
        /// are off or the line has no geometry.
        /// </summary>
        private void DrawTickLine(IRenderSurface surface, IRenderState renderState, IRotateLineProvider line)
        {
            if (this.GetGroupGridMark() != TickMark.None && line._getRotateLine() != null)
            {
                surface.drawGroup(TextResources.DecodeText("", 57718), null, null, new RenderCallback(target =>
                    target.drawLine(line._getRotateLine().startPoint.X, line._getRotateLine().startPoint.Y, line._getRotateLine().endPoint.X, line._getRotateLine().endPoint.Y, null, null)));
            }
        }

        /// <summary>
        /// Starts from the axis rectangle and adds the axis-aligned bounds of each visible label's
        /// rotated shape, taken as the min and max over its four corners. Example: corners spanning
        /// x 10..40 and y 5..25 add the rectangle (10,5,30,20). Nothing is added while labels are
        /// turned off.
        /// </summary>
        protected virtual IRectangle ComputeLabelBounds()
        {
            IRectangle bounds = this._rectangle().clone();
            foreach (var labelView in this._labelViews())
            {
                if (labelView._isVisible() && this._labels() != AxisPosition.None)
                {
                    var shape = labelView._getRotatedRectangle();
                    double left = Math.Min(Math.Min(shape.leftTop.X, shape.rightTop.X), Math.Min(shape.rightBottom.X, shape.leftBottom.X));
                    double right = Math.Max(Math.Max(shape.leftTop.X, shape.rightTop.X), Math.Max(shape.rightBottom.X, shape.leftBottom.X));
                    double top = Math.Min(Math.Min(shape.leftTop.Y, shape.rightTop.Y), Math.Min(shape.rightBottom.Y, shape.leftBottom.Y));
                    double bottom = Math.Max(Math.Max(shape.leftTop.Y, shape.rightTop.Y), Math.Max(shape.rightBottom.Y, shape.leftBottom.Y));
                    bounds = RectangleUtil._unionOfRectangles(new IRectangle[] { bounds, new Rectangle(left, top, right - left, bottom - top) });
                }
            }
            return bounds;
        }

        public double _getLeftMargin()
        {
            return this.leftMargin;
        }

        /// <summary>
        /// Null leaves the stored margin unchanged; any other value is stored as given. The other
        /// margin setters follow the same rule.
        /// </summary>
        public void _setLeftMargin(double? value)
        {
            if (value.HasValue)
            {
                this.leftMargin = value.Value;
            }
        }

        public double _getRightMargin()
        {
            return this.rightMargin;
        }

        public void _setRightMargin(double? value)
        {
            if (value.HasValue)
            {
                this.rightMargin = value.Value;
            }
        }

        public double _getTopMargin()
        {
            return this.topMargin;
        }

        public void _setTopMargin(double? value)
        {
            if (value.HasValue)
            {
                this.topMargin = value.Value;
            }
        }

        public double _getBottomMargin()
        {
            return this.bottomMargin;
        }

        public void _setBottomMargin(double? value)
        {
            if (value.HasValue)
            {
                this.bottomMargin = value.Value;
            }
        }

        public IRectangle _plotRect()
        {
            return this.plotRect;
        }

        /// <summary>
        /// Collision shapes: none when the axis has no position. Otherwise the axis rectangle is
        /// included when labels are hidden or sit on the other side, followed by the base shapes.
        /// </summary>
        public override List<RotatedShape> _getLayoutShapes(bool includeHidden)
        {
            var shapes = new List<RotatedShape>();
            if (this._position() != AxisPosition.None)
            {
                if (this.ShouldHideLabels() || this._hasOtherSide())
                {
                    shapes.Add(RotatedShapeBuilder._defaultShapeBuilder._BuildRectangleShapeFromRect(this._rectangle()));
                }
                shapes.AddRange(base._getLayoutShapes(includeHidden));
            }
            return shapes;
        }

        /// <summary>
        /// Adds the rectangle from the label expand policy to the base label shapes, unless the
        /// labels are centred, no policy is found or the policy returns null.
        /// </summary>
        public override List<RotatedShape> _getLayoutLabelShapes()
        {
            var shapes = new List<RotatedShape>();
            shapes.AddRange(base._getLayoutLabelShapes());
            if (this.getLabelPosition() == Position.Center)
            {
                return shapes;
            }
            var expandPolicy = AxisLabelExpandPolicyBuilder.defaultBuildInAxisLabelExpandPolicyBuilders()._axisLabelExpandPolicy(this, this.axisDefinition._option.plugins, this.axisDefinition._pluginCollection);
            if (expandPolicy == null)
            {
                return shapes;
            }
            var expandedRect = expandPolicy._expand(this);
            if (expandedRect != null)
            {
                shapes.Add(RotatedShapeBuilder._defaultShapeBuilder._BuildRectangleShapeFromRect(expandedRect));
            }
            return shapes;
        }

        /// <summary>
        /// Returns the axis rectangle plus the rotated box of a visible title, or nothing when the
        /// axis has no position.
        /// </summary>
        public List<RotatedShape> _getLayoutLineShapes()
        {
            var shapes = new List<RotatedShape>();
            if (this._position() != AxisPosition.None)
            {
                shapes.Add(RotatedShapeBuilder._defaultShapeBuilder._BuildRectangleShapeFromRect(this._rectangle()));
                var titleView = this._titleView();
                if (titleView != null && titleView._isVisible())
                {
                    shapes.Add(titleView._rotatedRectangle());
                }
            }
            return shapes;
        }

        /// <summary>
        /// An unset labels option always gives false. Otherwise the labels count as being on the
        /// other side when an actual origin is set, or when they sit on a different side than the
        /// axis.
        /// </summary>
        public bool _hasOtherSide()
        {
            double? origin = this._getAcutalOrigin();
            var viewPosition = this.getViewPosition();
            var labelPosition = this.getLabelPosition();
            var labels = this._labels();
            if (!labels.HasValue)
            {
                return false;
            }
            if (origin.HasValue)
            {
                return true;
            }
            return viewPosition != labelPosition;
        }

        /// <summary>
        /// Answers only for its own z level. Child elements from the base test win; otherwise a
        /// point inside the axis rectangle yields the axis itself, unless the predicate rejects it.
        /// </summary>
        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate)
        {
            if (this._zLevel != zLevel)
            {
                return null;
            }
            PlotElementInfo ans = base._hitTest(point, zLevel, predicate);
            if ((ans == null))
            {
                var boundingRect = this._rectangle();
                if (boundingRect != null && boundingRect.contains(point))
                {
                    ans = new PlotElementInfo(point, this, this, ElementType.Axis, null);
                    if (predicate != null && !predicate.predicate(ans))
                    {
                        return null;
                    }
                    return ans;
                }
            }
            return ans;
        }

        /// <summary>
        /// Returns the axis thickness as the height of axisSize, with width being the along-axis
        /// length. The thickness is the sum of line breadth, tick span, tick label extent, group
        /// rows, caption and title. Example: breadth 2, span 5, labels 20 plus padding 4, no rows
        /// or caption, and title 15 give 2+5+24+0+0+15 = 46. The label area is 24, and the
        /// remaining size is 22. Measurement needs a fresh scale, so the scale is refreshed and
        /// labelSizes is cleared first.
        /// </summary>
        public override IAxisSizeView _measure(IRenderSurface surface, ISize size)
        {
            bool isHorizontal = this.GetOrientation() == Orientation.Horizontal;
            ISize axisSize = isHorizontal ? new RegionSize(size.width, 0) : new RegionSize(size.height, 0);

            this._scaleModel._scale._refresh();
            this.labelSizes.Clear();
            surface.beginTransform();
            ChartOptionConverter._applyStyleOption(surface, this.GetStyle());
            ChartOptionConverter._applyTextStyleOption(surface, this.GetTextStyle());

            // Each extent is taken off the size argument before the next part is measured, so
            // later parts see only the remaining space; the caller's size object is changed in
            // place.
            double breadth = this.GetLabelBreadth(surface, size);
            if (isHorizontal)
            {
                size.height -= breadth;
            }
            else
            {
                size.width -= breadth;
            }
            double span = this.GetLabelSpan(surface, size);
            if (isHorizontal)
            {
                size.height -= span;
            }
            else
            {
                size.width -= span;
            }

            double labelsExtent = 0;
            ISize labelsSize = null;
            // Tick labels take space only when labels are shown. The padding is the across-axis
            // sum of the label style padding, or twice the default padding.
            if (this._labels() != AxisPosition.None)
            {
                double padding = 0;
                PaddingOption3 labelPadding = this.GetLabelStyle().padding;
                if (this.GetOrientation() == Orientation.Vertical)
                {
                    padding = labelPadding == null ? this.axisDefinition._getDefaultLabelPadding() * 2 : labelPadding.left.value + labelPadding.right.value;
                }
                else if (this.GetOrientation() == Orientation.Horizontal)
                {
                    padding = labelPadding == null ? this.axisDefinition._getDefaultLabelPadding() * 2 : labelPadding.top.value + labelPadding.bottom.value;
                }
                labelsSize = this.MeasureLabelsBounds(surface, size);
                if (this.GetOrientation() == Orientation.Horizontal)
                {
                    labelsExtent += labelsSize.height;
                    labelsSize.height += padding;
                }
                else
                {
                    labelsExtent += labelsSize.width;
                    labelsSize.width += padding;
                }
                // The reported labelsSize always includes the padding, but the extent adds padding
                // only when the labels take some space, so an empty label area stays 0.
                if (labelsExtent > 0)
                {
                    labelsExtent += padding;
                }
            }
            if (isHorizontal)
            {
                size.height -= labelsExtent;
            }
            else
            {
                size.width -= labelsExtent;
            }

            double rowsExtent = this.MeasureLabelRows(surface, size);
            if (isHorizontal)
            {
                size.height -= rowsExtent;
            }
            else
            {
                size.width -= rowsExtent;
            }

            var captionSize = this.MeasureAxisCaption(surface, size);
            double captionExtent = isHorizontal ? captionSize.height : captionSize.width;
            if (isHorizontal)
            {
                size.height -= captionExtent;
            }
            else
            {
                size.width -= captionExtent;
            }

            var titleSize = this.MeasureTitleSize(surface, size);
            // The tick label extent is appended after the group rows, so labelSizes ends with it.
            this.labelSizes.Add(labelsExtent);
            surface.restoreTransform();
            double titleExtent = isHorizontal ? titleSize.height : titleSize.width;

            // Hidden labels leave only the breadth plus the larger of caption-and-title and the
            // minimum height; the span, labels and rows are ignored.
            if (this.ShouldHideLabels())
            {
                double extra = captionExtent + titleExtent;
                axisSize.height = breadth + (extra > this.minimumHeight ? extra : this.minimumHeight);
            }
            else
            {
                axisSize.height = breadth + span + labelsExtent + rowsExtent + captionExtent + titleExtent;
            }

            // The label area is the labels, rows and caption; everything else (breadth, span,
            // title) counts as the remaining part of the thickness.
            double labelArea = labelsExtent + rowsExtent + captionExtent;
            double remaining = axisSize.height - labelArea;
            // An axis without a position reports a zero size, while the other sizes are still
            // returned from the measurement.
            ISize resultSize = this._position() != AxisPosition.None ? axisSize : new RegionSize(0, 0);
            return new AxisLayoutSizes(resultSize, new RegionSize(axisSize.width, remaining), new RegionSize(axisSize.width, labelArea), labelsSize, titleSize);
        }
    }
}
