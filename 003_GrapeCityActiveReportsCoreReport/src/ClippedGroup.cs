/*
 * Provides three pieces of chart axis code: a tick label that can swap its text for a label
 * pattern and draw itself inside a clip region, a tree that files values under key paths, and an
 * axis title that picks its padding and position from orientation and axis side. KeyTree builds
 * KeyNode objects, and each node carries its full key path from the root plus a value range.
 * AxisTickLabel needs _setClipping before rendering if its output must be clipped. TitleLayout
 * hides itself unless measuring has already produced a result.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Axis label tied to one numeric tick value, which is used both to choose its text and to
    /// build its id.
    /// </summary>
    internal class AxisTickLabel : AxisLabelFormatter, IAxisLabelClippingView, TickLabelView, IAxisLabelView, IShapeView, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IHoverableModel, IElementView, IChartBinding, ITickValue
    {
        private double tick;
        private IRegion clipping;
        double TickLabelView.tick => this.Tick;
        public double Tick
        {
            get
            {
                return this.tick;
            }

            private set
            {
                this.tick = value;
            }
        }
        public AxisTickLabel(IAxisView axisView, string text, double tick, AggregateValue value, System.Collections.Generic.List<AggregateValue> keys, System.Collections.Generic.List<string> names = null) : base(axisView, text, value, keys, names)
        {
            this.Tick = tick;
        }
        /// <summary>
        /// On a linear scale, when the tick has a dimension value and a label pattern exists, the
        /// pattern is written into labelText and returned. Because the field itself is overwritten,
        /// later reads keep returning the pattern. Every other case returns labelText unchanged.
        /// </summary>
        public override string label
        {
            get
            {
                IAxisView axisView = this._getAxisView();
                if (axisView._getScaleType() == GrapeCity.DataVisualization.Options.ValueScaleType.Linear)
                {
                    if (this.HasDimensionValue(this.Tick, axisView))
                    {
                        var pattern = this.GetLabelPattern();

                        if (pattern != null)
                        {
                            this.labelText = pattern;
                        }
                    }
                }

                return this.labelText;
            }
        }
        protected override string BuildIdSuffix()
        {
            // The id is built from the keys joined with no separator, then the value, then the
            // resolved label. Reading label here can therefore overwrite labelText as a side
            // effect.
            return PolygonHelper.SerializeValue(ArrayExtensions.Join<AggregateValue>(this.Keys, "") + this.value + this.label);
        }
        /// <summary>
        /// Passing null turns clipping off again, and the next render draws without a group.
        /// </summary>
        public void _setClipping(IRegion region)
        {
            this.clipping = region;
        }
        private void RenderBaseContent(IRenderSurface surface, IRenderState state)
        {
            base.RenderContent(surface, state);
        }
        /// <summary>
        /// With a clip region set, base rendering runs inside a surface group limited to that
        /// region. Otherwise it draws straight onto the given surface.
        /// </summary>
        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            if (this.clipping != null)
            {
                surface.drawGroup(null, this.clipping, null, DrawGroup);
            }
            else
            {
                this.RenderBaseContent(surface, state);
            }

            // Receives the group's own surface, so base rendering draws onto that surface and not
            // the outer one.
            void DrawGroup(IRenderSurface groupSurface)
            {
                this.RenderBaseContent(groupSurface, state);
            }
        }
    }
    /// <summary>
    /// Tree in which each level holds one key of a path. The root has an empty key list, and each
    /// node's Keys is the whole path leading to it.
    /// </summary>
    internal class KeyTree : ISortedTree
    {
        private readonly ISortedTreeNode root;
        public KeyTree()
        {
            this.root = new KeyNode(new System.Collections.Generic.List<AggregateValue>());
        }
        /// <summary>
        /// An empty key path is ignored. Otherwise the node for the full path gets the range value
        /// ± 0.5, so a value of 3 gives [2.5, 3.5]. Nodes created along the way keep their default
        /// infinite range.
        /// </summary>
        public void _insert(double value, System.Collections.Generic.List<AggregateValue> keys)
        {
            if (keys.Count == 0)
            {
                return;
            }

            var node = this.FindOrCreateNode(keys, this.root);

            if (node != null)
            {
                node._range.MinValue = new System.Nullable<double>(value - 0.5);
                node._range.MaxValue = new System.Nullable<double>(value + 0.5);
            }
        }
        /// <summary>
        /// Walks one key per level. The first remaining key is compared with each child's last key,
        /// which is that child's own key because Keys holds the full path. On a match the walk
        /// moves into that child with the rest of the keys. With no match, a node is created whose
        /// keys are the parent's path plus this key, and it is attached before the walk goes
        /// deeper. So inserting [a, b] into an empty tree creates [a] and then [a, b], and returns
        /// [a, b].
        /// </summary>
        private KeyNode FindOrCreateNode(System.Collections.Generic.List<AggregateValue> keys, ISortedTreeNode parent)
        {
            foreach (var child in parent._getChildren())
            {
                if (DataValueEqualityComparer._dataValueTypeEqualityComparer._equalsWith(ArrayExtensions.Get<AggregateValue>(keys, 0), ArrayExtensions.Get<AggregateValue>(child.Keys, child.Keys.Count - 1)))
                {
                    return this.FindOrCreateNode(ArrayExtensions.slice<AggregateValue>(keys, 1), child);
                }
            }

            if (keys.Count > 0)
            {
                var node = new KeyNode(ArrayExtensions.concat<AggregateValue>(parent.Keys, ArrayExtensions.Get<AggregateValue>(keys, 0)));
                node._setParent(parent);

                if (keys.Count == 1)
                {
                    return node;
                }
                else
                {
                    return this.FindOrCreateNode(ArrayExtensions.slice<AggregateValue>(keys, 1), node);
                }
            }

            return null;
        }
        /// <summary>
        /// Post-order traversal: every child is visited before its parent, and the root is visited
        /// last at depth 0.
        /// </summary>
        public void _traversePostOrder(IndexedAction2<ISortedTreeNode> action)
        {
            this.TraversePostOrder(this.root, action, 0);
        }
        /// <summary>
        /// Depth grows by one per level, so children of the root are reported at depth 1.
        /// </summary>
        private void TraversePostOrder(ISortedTreeNode node, IndexedAction2<ISortedTreeNode> action, int depth = 0)
        {
            foreach (var child in node._getChildren())
            {
                this.TraversePostOrder(child, action, depth + 1);
            }

            action(node, depth);
        }
        /// <summary>
        /// Unlike the post-order walk, this one starts from the root's children, so the root itself
        /// is never passed to the action. The starting depth argument is 0.
        /// </summary>
        public void _traverseDFS(IndexedAction2<ISortedTreeNode> action)
        {
            TreeTraversal._traverseDFS<ISortedTreeNode>(this.root._getChildren(), action, 0);
        }
    }
    /// <summary>
    /// Tree node holding its full key path, a parent link, a list of children and a min/max range.
    /// </summary>
    internal class KeyNode : ISortedTreeNode, ITreeNode<ISortedTreeNode>
    {
        private ISortedTreeNode parent;
        private readonly System.Collections.Generic.List<ISortedTreeNode> children;
        private System.Collections.Generic.List<AggregateValue> keys;
        private AxisMinMax range;
        public System.Collections.Generic.List<AggregateValue> Keys
        {
            get
            {
                return this.keys;
            }

            private set
            {
                this.keys = value;
            }
        }
        public AxisMinMax _range
        {
            get
            {
                return this.range;
            }

            private set
            {
                this.range = value;
            }
        }
        public KeyNode(System.Collections.Generic.List<AggregateValue> keys)
        {
            this.parent = null;
            this.children = new System.Collections.Generic.List<ISortedTreeNode>();
            this.Keys = keys;
            // New nodes start with an open range from negative to positive infinity. KeyTree
            // narrows this only for the node at the end of an inserted path.
            this._range = new AxisMinMax(new System.Nullable<double>(double.NegativeInfinity), new System.Nullable<double>(double.PositiveInfinity));
        }
        public ISortedTreeNode _getParent()
        {
            return this.parent;
        }
        public System.Collections.Generic.List<ISortedTreeNode> _getChildren()
        {
            return this.children;
        }
        /// <summary>
        /// Besides storing the parent, this appends the node to the parent's children list. Each
        /// call appends again, so calling it twice for the same parent lists the node twice.
        /// </summary>
        public void _setParent(ISortedTreeNode parent)
        {
            this.parent = parent;
            var siblings = this.parent._getChildren();
            ArrayExtensions.Push<ISortedTreeNode>(siblings, new ISortedTreeNode[] { this });
        }
    }
    internal class TitleLayout : ChartTitleElement
    {
        public TitleLayout(IAxisView owner) : base(owner)
        { }
        /// <summary>
        /// With no configured padding, left and right are 0 and top and bottom use the definition's
        /// default title padding. Configured padding is used as-is for horizontal orientation.
        /// Otherwise its four sides are remapped, and the mapping depends on the axis side: a
        /// configured top of 5 becomes the right padding on the Near side and the left padding on
        /// the Far side.
        /// </summary>
        protected override void InitializePadding()
        {
            if (this.GetOwner()._getDefinition()._option.titleStyle.padding == null)
            {
                var padding = new MarginOptions((System.Text.Json.JsonElement?)null, (bool?)null);
                padding.left = new LengthValue((System.Text.Json.JsonElement?)null, (bool?)null) { type = GrapeCity.DataVisualization.Options.ValueOptionType.Value, value = 0 };
                padding.right = new LengthValue((System.Text.Json.JsonElement?)null, (bool?)null) { type = GrapeCity.DataVisualization.Options.ValueOptionType.Value, value = 0 };
                padding.top = new LengthValue((System.Text.Json.JsonElement?)null, (bool?)null) { type = GrapeCity.DataVisualization.Options.ValueOptionType.Value, value = this.GetOwner()._getDefinition()._getDefaultTitlePadding() };
                padding.bottom = new LengthValue((System.Text.Json.JsonElement?)null, (bool?)null) { type = GrapeCity.DataVisualization.Options.ValueOptionType.Value, value = this.GetOwner()._getDefinition()._getDefaultTitlePadding() };
                this.SetPadding(padding);
            }
            else
            {
                bool isHorizontal = this.GetOwner()._getDefinition()._orientation == GrapeCity.DataVisualization.Chart.Orientation.Horizontal;
                bool isNear = this.GetOwner().position == GrapeCity.DataVisualization.Options.AxisPosition.Near;
                var titlePadding = this.GetOwner()._getDefinition()._option.titleStyle.padding;

                if (isHorizontal)
                {
                    this.SetPadding(titlePadding);
                }
                else if (isNear)
                {
                    var rotatedPadding = new MarginOptions((System.Text.Json.JsonElement?)null, (bool?)null);
                    rotatedPadding.left = titlePadding.bottom;
                    rotatedPadding.right = titlePadding.top;
                    rotatedPadding.top = titlePadding.left;
                    rotatedPadding.bottom = titlePadding.right;

                    this.SetPadding(rotatedPadding);
                }
                else
                {
                    var rotatedPadding = new MarginOptions((System.Text.Json.JsonElement?)null, (bool?)null);
                    rotatedPadding.left = titlePadding.top;
                    rotatedPadding.right = titlePadding.bottom;
                    rotatedPadding.top = titlePadding.right;
                    rotatedPadding.bottom = titlePadding.left;

                    this.SetPadding(rotatedPadding);

                }
            }
        }
        /// <summary>
        /// The title is hidden, and no base layout runs, when the bounds have no area, when the
        /// axis position is None, or when nothing has been measured yet.
        /// </summary>
        public override void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            if (bounds.height <= 0 || bounds.width <= 0)
            {
                this._visible = false;
                return;
            }

            if (this.GetOwner().position == GrapeCity.DataVisualization.Options.AxisPosition.None)
            {
                this._visible = false;
                return;
            }

            if (this.measureResult == null)
            {
                this._visible = false;
                return;
            }

            bool isHorizontal = this.GetOwner()._getDefinition()._orientation == GrapeCity.DataVisualization.Chart.Orientation.Horizontal;
            bool isNear = this.GetOwner().position == GrapeCity.DataVisualization.Options.AxisPosition.Near;
            ISize textSize = this._textView()._getMeasureInfo().Size;
            ISize measuredSize = this.measureResult.Size;
            double left = default, top = default, centerX = default, centerY = default;

            if (isHorizontal)
            {
                // The box is the measured width wide and as tall as the taller of the text and the
                // measured result, and it is centered horizontally in the bounds.
                var horizontalSize = new RegionSize(measuredSize.width, MathHelper.larger(textSize.height, measuredSize.height));
                left = bounds.Left + ((bounds.width - horizontalSize.width) / 2);
                top = bounds.Top;

                if (isNear)
                {
                    // On the Near side the title sits at the bottom of the bounds when they are
                    // taller than it, and at the top otherwise.
                    if (bounds.height > horizontalSize.height)
                    {
                        top = bounds.bottom - horizontalSize.height;
                    }
                }
                else
                {
                    // On the far side it stays at the top unless the bounds are shorter than the
                    // title. Then its bottom is aligned with the bounds' bottom, so it spills
                    // upward: with bounds top 0, height 20 and title height 30, top becomes -10.
                    if (bounds.height < horizontalSize.height)
                    {
                        top = bounds.bottom - horizontalSize.height;
                    }
                }

                base._layout(surface, new Rectangle(left, top, horizontalSize.width, horizontalSize.height), state);
            }
            else
            {
                // Width and height are swapped for vertical orientation: the box height is taken
                // from the measured height, and its width from the larger of text height and
                // measured width.
                var verticalSize = new RegionSize(measuredSize.height, MathHelper.larger(textSize.height, measuredSize.width));
                // The starting centerX places the box against the bounds' left edge, and centerY
                // is the vertical middle of the bounds.
                centerX = bounds.Left + ((verticalSize.height) / 2);
                centerY = bounds.Top + (bounds.height / 2);

                // With bounds left 10 and width 40, and a box height of 30, centerX starts at 25.
                // On the Near side it moves to the right edge only when the bounds are narrower
                // than 30, so here it stays at 25. On the far side it moves when the bounds are
                // wider, giving 50 - 15 = 35.
                if (isNear)
                {
                    if (bounds.width < verticalSize.height)
                    {
                        centerX = bounds.right - ((verticalSize.height) / 2);
                    }
                }
                else
                {
                    if (bounds.width > verticalSize.height)
                    {
                        centerX = bounds.right - ((verticalSize.height) / 2);
                    }
                }

                var center = new Point2D(centerX, centerY);

                // The text location is set to the computed center after base layout has run with
                // the rectangle built around that same center.
                base._layout(surface, new Rectangle(centerX - (verticalSize.width / 2), centerY - (verticalSize.height / 2), verticalSize.width, verticalSize.height), state);
                this._setTextLocation(center);
            }
        }
    }
}
