/*
 * Builds a tree-shaped color legend for a hierarchical plot. LegendBuilder first finds the
 * detail-field depths that carry color (GetColorLevels). It then turns the plot's hierarchy point
 * views into a LegendNode tree keyed by path segments, attaches points to nodes, and emits one
 * LegendDataPoint per distinct path at the shallowest color level. UpdateLegend, for color legends
 * only, colors the tree top-down from the colorLevels and min/max levels that InitializeLegend
 * stored, so initialization has to run first. LegendBuilderFactory creates the builder,
 * LegendDataPoint keys items by their joined path, and LegendPlotBuilder creates and initializes a
 * HierarchyPlot.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendBuilder : LegendBuilderBase<LegendBuilderFactory, IHierarchyDataDefinition>
    {
        /// <summary>
        /// Sentinel node with no key and level -1; every legend path is inserted beneath it, and
        /// the same tree is later walked by ApplyColors.
        /// </summary>
        private LegendNode root;
        /// <summary>
        /// Detail-field indices that carry color, in ascending order; assigned only when
        /// InitializeLegend finds both value and detail definitions.
        /// </summary>
        private System.Collections.Generic.List<double> colorLevels;
        /// <summary>
        /// First entry of colorLevels: nodes at this level become legend items and nodes above it
        /// get base colors.
        /// </summary>
        private double minColorLevel;
        /// <summary>
        /// Last entry of colorLevels; used as the depth cut-off when inserting paths into the tree.
        /// </summary>
        private double maxColorLevel;
        public LegendBuilder(LegendBuilderFactory legend, IHierarchyDataDefinition definition) : base(legend, definition)
        {
            root = new LegendNode(null);
        }
        private System.Collections.Generic.List<string> GetPointPath(IHierarchyPointView point)
        {
            return point.GetPath();
        }
        /// <summary>
        /// Acts only on hierarchical plot definitions. Tree and items are built only when both a
        /// value and a detail definition exist, while the color-encoding availability check below
        /// runs either way.
        /// </summary>
        protected override void InitializeLegend(IPlotView2 plotView)
        {
            System.Collections.Generic.List<IPluginConfig> plugins = default;
            PluginCollection pluginCollection = default;
            IPlotDefinition2 plotDefinition = _definition._getPlotDefinition();
            if (plotDefinition is IHierarchicalPlotDefinition hierarchicalDefinition)
            {
                ILegendDescriptor colorEncoding;
                if (hierarchicalDefinition._valueDefinition() != null)
                {
                    if (hierarchicalDefinition._detailDefinition() != null)
                    {
                        System.Collections.Generic.List<double> levels = GetColorLevels(hierarchicalDefinition);
                        plugins = plotView._getDefinition()._plotAreaOption.plugins;
                        pluginCollection = plotView._getDefinition()._pluginCollection;
                        colorLevels = levels;
                        // GetColorLevels pushes indices in increasing loop order, so the first
                        // entry is the smallest and the last the largest; with one color field
                        // both are the same level.
                        minColorLevel = ArrayExtensions.Get<double>(levels, 0);
                        maxColorLevel = ArrayExtensions.Get<double>(levels, levels.Count - 1);
                        // The point views come from the default data-points policy, which is given
                        // this legend and the plot area's plugins.
                        System.Collections.Generic.List<IChartPointView> pointViews = LegendPolicyBuilders._defaultBuildInLegendDataPointsPolicyBuilders()._dataPointsPolicy(_legend, plugins, pluginCollection)._getPointViews(plotView, _legend);
                        foreach (IChartPointView pointView in pointViews)
                        {
                            if (pointView is IHierarchyPointView hierarchyPoint)
                            {
                                // The tree is extended before AssignPoints runs for the same
                                // point, so findChildByPath can reach the nodes for that point's
                                // path.
                                BuildTree(hierarchyPoint, maxColorLevel);
                                AssignPoints(hierarchyPoint);
                            }
                        }

                        // This one list is pushed and popped by CreateItems as a stack of keys
                        // from the root to the current node.
                        System.Collections.Generic.List<string> path = new System.Collections.Generic.List<string>();
                        CreateItems(root, path);
                    }
                }

                colorEncoding = hierarchicalDefinition._encodingsDefinition._getColorEncodingDefinition();
                if (colorEncoding is IHierarchyDataDefinition colorDefinition)
                {
                    // A hierarchical color encoding without data fields marks the whole legend
                    // unavailable.
                    if (colorDefinition._dataFieldDefinitions == null)
                    {
                        _legend._setAvailable(false);
                    }
                }
            }
        }
        /// <summary>
        /// Collects the leaf paths under the point and inserts each into the tree, cut off after
        /// index maxLevel.
        /// </summary>
        private void BuildTree(IHierarchyPointView point, double maxLevel)
        {
            System.Collections.Generic.List<System.Collections.Generic.List<string>> paths = new System.Collections.Generic.List<System.Collections.Generic.List<string>>();
            CollectLeafPaths(point, paths);
            foreach (System.Collections.Generic.List<string> path in paths)
            {
                LegendNode.fit(root, path, maxLevel);
            }
        }
        /// <summary>
        /// Depth-first search for leaves. Children deeper than depth 1 with a null key are ignored;
        /// a point left with no children adds its own path as a leaf.
        /// </summary>
        private void CollectLeafPaths(IHierarchyPointView point, System.Collections.Generic.List<System.Collections.Generic.List<string>> paths)
        {
            System.Collections.Generic.List<IHierarchyPointView> children = ArrayExtensions.filter<IHierarchyPointView>(point._children, child =>
            {
                if (child._depth() > 1)
                {
                    return child.GetKey() != (AggregateValue)null;
                }

                return true;
            });
            if (children.Count == 0)
            {
                ArrayExtensions.Push<System.Collections.Generic.List<string>>(paths, new System.Collections.Generic.List<string>[] { point.GetPath() });
            }
            foreach (IHierarchyPointView child in children)
            {
                CollectLeafPaths(child, paths);
            }
        }
        /// <summary>
        /// findChildByPath returns the deepest existing node on the point's path, so a point deeper
        /// than the tree's cut-off attaches to its truncated ancestor, and an unmatched one
        /// attaches to root. The first point to reach a node supplies its label. Unlike
        /// CollectLeafPaths, this recursion visits all children without filtering.
        /// </summary>
        private void AssignPoints(IHierarchyPointView point)
        {
            LegendNode node = root.findChildByPath(point.GetPath());
            if (node != null)
            {
                if (node.label == null)
                {
                    node.label = point._getName();
                }

                ArrayExtensions.Push<IHierarchyPointView>(node.points, new IHierarchyPointView[] { point });
            }

            foreach (IHierarchyPointView child in point._children)
            {
                AssignPoints(child);
            }
        }
        /// <summary>
        /// Depth-first walk that keeps path equal to the keys from the root to the current child.
        /// At nodes whose level equals minColorLevel it adds the node's points to an item and does
        /// not descend further.
        /// </summary>
        private void CreateItems(LegendNode node, System.Collections.Generic.List<string> path)
        {
            AggregateValue key = default;
            System.Collections.Generic.List<IChartPointView> pointViews = default;
            LegendItemBase item = default;
            System.Collections.Generic.List<LegendItemBase> items = _legend.__items;
            IFormatter formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, _definition._pluginCollection);
            foreach (LegendNode child in node.children)
            {
                ArrayExtensions.Push<string>(path, new string[] { child.key });
                // Exact double comparison works because node levels and color levels are both
                // whole numbers: parent level + 1 from -1, and list indices.
                if (child.level != minColorLevel)
                {
                    CreateItems(child, path);
                }
                else
                {
                    key = LegendDataPoint._generateKey(path);
                    pointViews = _legend._dataPointKeysMap._get(key);
                    // An item is created only for a joined key not yet in the map; a repeated key
                    // reuses the stored list, so its points merge into the existing item.
                    if (pointViews == null)
                    {
                        pointViews = new System.Collections.Generic.List<IChartPointView>();
                        item = new LegendDataPoint(_legend, child.key, child.label, path, formatter);
                        item._setSymbol(BuildLegendSymbol());
                        _legend._dataPointKeysMap._set(key, pointViews);
                        ArrayExtensions.Push<LegendItemBase>(items, new LegendItemBase[] { item });
                    }

                    IChartPointView[] childPoints = ArrayExtensions.toArray<IHierarchyPointView>(child.points);
                    ArrayExtensions.Push<IChartPointView>(pointViews, childPoints);
                }

                // Removes this child's key so the next sibling starts from the parent's path.
                ArrayExtensions.Pop<string>(path);
            }
        }
        protected override void UpdateLegend(IPlotView2 plotView)
        {
            // Recoloring happens only when the legend's type is Color.
            if (LegendTypeChecker._isType(_legend, new System.Nullable<GrapeCity.DataVisualization.Options.LegendType>(GrapeCity.DataVisualization.Options.LegendType.Color)))
            {
                ApplyColors(plotView);
            }
        }
        protected void ApplyColors(IPlotView2 plotView)
        {
            // The root's color is taken with advance false; only the root is colored this way
            // before ApplyNodeColors works down from it.
            root.color = NextColor(plotView, false);
            ApplyNodeColors(plotView, root, minColorLevel, maxColorLevel);
        }
        /// <summary>
        /// Finds the legend item for a point by comparing a prefix of its path with each
        /// LegendDataPoint's Path. Null point, empty path or no items give null.
        /// </summary>
        private LegendItemBase FindLegendItem(LegendBuilderFactory legend, IHierarchyPointView point)
        {
            if (point == null)
            {
                return null;
            }

            System.Collections.Generic.List<string> path = GetPointPath(point);
            if (path.Count <= 0)
            {
                return null;
            }

            System.Collections.Generic.List<LegendItemBase> items = legend._items();
            if (items.Count == 0)
            {
                return null;
            }

            System.Collections.Generic.List<string> keys = new System.Collections.Generic.List<string>();
            foreach (string segment in path)
            {
                // Only segments that pass this type test are kept as keys; the rest are dropped
                // before the prefix comparison.
                if (DoubleHelper.TypeOf((AggregateValue)segment) == TextResources.DecodeText("", 59908))
                {
                    ArrayExtensions.Push<string>(keys, new string[] { segment });
                }
            }

            foreach (LegendItemBase item in items)
            {
                if (item is LegendDataPoint dataPoint)
                {
                    int start = 0;
                    // The prefix length is minColorLevel + 1. For example, minColorLevel 1
                    // compares keys[0..2) with the item's Path using ordinal equality.
                    int end = (int)minColorLevel + 1;
                    if (OrdinalStringComparer._stringArrayEqualityComparer._equalsWith(ArrayExtensions.slice<string>(keys, start, end), dataPoint.Path))
                    {
                        return dataPoint;
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Colors each child, stores the color on the child node and its points, then recurses, so
        /// a child's color is always set before its own children use it.
        /// </summary>
        private void ApplyNodeColors(IPlotView2 plotView, LegendNode node, double minLevel, double maxLevel)
        {
            double childLevel = node.level + 1;
            System.Collections.Generic.List<LegendNode> children = node.children;
            for (int index = 0; index < children.Count; index += 1)
            {
                LegendNode child = ArrayExtensions.Get<LegendNode>(children, index);
                IColor color;
                // Children of nodes above minLevel, which are the nodes at or above the first
                // color level, get a color from the value provider for their key, or otherwise the
                // next palette color.
                if (node.level < minLevel)
                {
                    color = null;
                    if (child.key != null)
                    {
                        color = GetValueColorProvider()._colorWithValue((AggregateValue)child.key);
                    }
                    if (color == null)
                    {
                        color = NextColor(plotView, true);
                    }

                    LegendItemBase item = FindLegendItem(_legend, ArrayExtensions.Get<IHierarchyPointView>(child.points, 0));
                    // The item is recolored only if it has no color yet, so an existing item color
                    // is kept. The lookup uses only the child's first point.
                    if (item != null && item._color() == null)
                    {
                        item._updateColor(color);
                    }
                }
                else if (ArrayExtensions.indexOf<double>(colorLevels, childLevel) >= 0)
                {
                    color = TintColor(node.color, index + 1, children.Count + 1);
                }
                else
                {
                    // A child at a level that does not carry color takes its parent's color
                    // unchanged.
                    color = node.color;
                }

                child.color = color;
                foreach (IHierarchyPointView point in child.points)
                {
                    point._setLegendColor(color);
                }

                ApplyNodeColors(plotView, child, minLevel, maxLevel);
            }
        }
        /// <summary>
        /// Maps color field names to their positions in the detail field list. Example: detail
        /// [Region, Country, City] with color [Region, City] gives [0, 2]. Without color fields,
        /// the first detail name is used, giving [0]. A single name that is not found also gives
        /// [0].
        /// </summary>
        private System.Collections.Generic.List<double> GetColorLevels(IHierarchicalPlotDefinition plotDefinition)
        {
            System.Collections.Generic.List<IDataFieldDefinition> detailFields = plotDefinition._detailDefinition()._dataFieldDefinitions;
            System.Collections.Generic.List<string> detailNames = ArrayExtensions.Map<string, IDataFieldDefinition>(detailFields, field => field._dataField._name);
            System.Collections.Generic.List<string> colorNames;
            IHierarchyDataDefinition definition = _definition;
            if (definition._dataFieldDefinitions != null)
            {
                System.Collections.Generic.List<IDataFieldDefinition> colorFields = definition._dataFieldDefinitions;
                colorNames = ArrayExtensions.Map<string, IDataFieldDefinition>(colorFields, field => field._dataField._name);
            }
            else
            {
                colorNames = new System.Collections.Generic.List<string>() { ArrayExtensions.Get<string>(detailNames, 0) };
            }

            if (colorNames.Count <= 0)
            {
                return new System.Collections.Generic.List<double>();
            }
            double level;
            if (colorNames.Count == 1)
            {
                level = ArrayExtensions.indexOf<string>(detailNames, ArrayExtensions.Get<string>(colorNames, 0));
                if (level < 0)
                {
                    level = 0;
                }
                return new System.Collections.Generic.List<double>() { level };
            }

            double colorIndex = 0;
            System.Collections.Generic.List<double> levels = new System.Collections.Generic.List<double>();
            // Matching goes in detail order: the next color name is compared only after the
            // previous one has matched, so names listed out of detail order stop further matches.
            for (int index = 0; index < detailNames.Count; index += 1)
            {
                if (ArrayExtensions.Get<string>(detailNames, index) == ArrayExtensions.Get<string>(colorNames, colorIndex))
                {
                    ArrayExtensions.Push<double>(levels, new double[] { index });
                    colorIndex += 1;
                    if (colorIndex == colorNames.Count)
                    {
                        return levels;
                    }
                }
            }

            return levels;
        }
        private IColor NextColor(IPlotView2 plotView, bool advance)
        {
            return GetColorIterator(plotView).Next(advance);
        }
        /// <summary>
        /// Tints solid colors and linear or radial gradients by the fraction step / steps; any
        /// other color is returned unchanged.
        /// </summary>
        private IColor TintColor(IColor color, double step, double steps)
        {
            if (color is ISolidColor)
            {
                return ColorUtilities._buildColorByTint(color, step / steps);
            }

            if (color is ILinearGradient)
            {
                return ColorUtilities._buildColorByTint(color, step / steps);
            }

            if (color is IRadialGradient)
            {
                return ColorUtilities._buildColorByTint(color, step / steps);
            }

            return color;
        }
    }
    /// <summary>
    /// A tree node for one path segment. Its level is its depth counted from the root at -1, so
    /// top-level nodes are level 0 and match detail-field indices.
    /// </summary>
    internal class LegendNode
    {
        private LegendNode parentNode;
        private System.Collections.Generic.List<LegendNode> childNodes;
        private string nodeKey;
        private double nodeLevel;
        private IColor nodeColor;
        private string nodeLabel;
        private System.Collections.Generic.List<IHierarchyPointView> nodePoints;
        public LegendNode parent
        {
            get
            {
                return parentNode;
            }

            private set
            {
                parentNode = value;
            }
        }
        public System.Collections.Generic.List<LegendNode> children
        {
            get
            {
                return childNodes;
            }

            private set
            {
                childNodes = value;
            }
        }
        public string key
        {
            get
            {
                return nodeKey;
            }

            set
            {
                nodeKey = value;
            }
        }
        public double level
        {
            get
            {
                return nodeLevel;
            }

            set
            {
                nodeLevel = value;
            }
        }
        public IColor color
        {
            get
            {
                return nodeColor;
            }

            set
            {
                nodeColor = value;
            }
        }
        public string label
        {
            get
            {
                return nodeLabel;
            }

            set
            {
                nodeLabel = value;
            }
        }
        public System.Collections.Generic.List<IHierarchyPointView> points
        {
            get
            {
                return nodePoints;
            }

            set
            {
                nodePoints = value;
            }
        }
        /// <summary>
        /// A node with a parent adds itself to that parent's children and takes a level one deeper.
        /// The parentless root gets level -1.
        /// </summary>
        public LegendNode(LegendNode parentValue)
        {
            points = new System.Collections.Generic.List<IHierarchyPointView>();
            children = new System.Collections.Generic.List<LegendNode>();
            parent = parentValue;
            if (parentValue != null)
            {
                ArrayExtensions.Push<LegendNode>(parent.children, new LegendNode[] { this });
                level = parentValue.level + 1;
            }
            else
            {
                level = -1;
            }
        }
        /// <summary>
        /// Follows the path segment by segment and stops at the first missing segment, returning
        /// the last node it matched, so it never returns null.
        /// </summary>
        public LegendNode findChildByPath(System.Collections.Generic.List<string> path)
        {
            LegendNode current = this;
            for (int index = 0; index < path.Count; index += 1)
            {
                LegendNode child = current.FindChild(ArrayExtensions.Get<string>(path, index));
                if (child == null)
                {
                    return current;
                }

                current = child;
            }

            return current;
        }
        /// <summary>
        /// Linear search using string ==, returning the first child whose key matches.
        /// </summary>
        private LegendNode FindChild(string childKey)
        {
            foreach (LegendNode child in children)
            {
                if (childKey == child.key)
                {
                    return child;
                }
            }

            return null;
        }
        /// <summary>
        /// Inserts a path, reusing existing nodes and creating missing ones, for path indices 0
        /// through maxLevel. Example: maxLevel 1 with [A, B, C] creates or reuses A at level 0 and
        /// B at level 1, and skips C.
        /// </summary>
        public static void fit(LegendNode node, System.Collections.Generic.List<string> path, double maxLevel)
        {
            int index = 0;
            while (index < path.Count)
            {
                if (index > maxLevel)
                {
                    break;
                }

                LegendNode child = node.FindChild(ArrayExtensions.Get<string>(path, index));
                if (child == null)
                {
                    child = new LegendNode(node);
                    child.key = ArrayExtensions.Get<string>(path, index);
                }

                node = child;
                index += 1;
            }
        }
    }
    internal class LegendBuilderFactory : DataPointLegendContainer<IHierarchyDataDefinition>
    {
        public LegendBuilderFactory(IHierarchyDataDefinition definition) : base(definition)
        {
        }
        /// <summary>
        /// Each initializer is a LegendBuilder bound to this factory and its definition.
        /// </summary>
        protected override ILegendInitializer CreateInitializer()
        {
            return new LegendBuilder(this, definition);
        }
    }
    /// <summary>
    /// A legend item for one tree path, whose key is that path joined into a single value.
    /// </summary>
    internal class LegendDataPoint : SortableLegendItem
    {
        private System.Collections.Generic.List<string> pathValue;
        public System.Collections.Generic.List<string> Path
        {
            get
            {
                return pathValue;
            }

            private set
            {
                pathValue = value;
            }
        }
        public LegendDataPoint(LegendBuilderFactory legend, string key, string label, System.Collections.Generic.List<string> path, IFormatter formatter) : base(legend, label, formatter)
        {
            // Path holds the keys from the root to the item's node, as received from CreateItems
            // at construction.
            Path = ArrayExtensions.slice<string>(path);
        }
        public override AggregateValue _dataPointKey()
        {
            return _generateKey(Path);
        }
        /// <summary>
        /// CreateItems uses this same join to key _dataPointKeysMap and _dataPointKey returns it,
        /// so map lookups and item keys agree.
        /// </summary>
        public static AggregateValue _generateKey(System.Collections.Generic.List<string> path)
        {
            return (AggregateValue)ArrayExtensions.Join<string>(path, TextResources.DecodeText("", 59440));
        }
        /// <summary>
        /// Pre-order traversal: the visitor sees a point before any of its descendants.
        /// </summary>
        private void VisitTree<T0>(IHierarchyPointView point, IViewVisitor<IHierarchyPointView, T0> visitor, T0 state)
        {
            visitor.Invoke(point, state);
            foreach (IHierarchyPointView child in point._children)
            {
                this.VisitTree<T0>(child, visitor, state);
            }
        }
        /// <summary>
        /// Expands each related hierarchy point into itself plus all of its descendants. Related
        /// views that are not hierarchy points are left out of the result.
        /// </summary>
        public override System.Collections.Generic.List<IChartPointView> _getRelatedPointViews()
        {
            System.Collections.Generic.List<IChartPointView> baseViews = base._getRelatedPointViews();
            System.Collections.Generic.List<IChartPointView> relatedViews = new System.Collections.Generic.List<IChartPointView>();
            foreach (IChartPointView view in baseViews)
            {
                if (view is IHierarchyPointView hierarchyPoint)
                {
                    this.VisitTree<IEventState>(hierarchyPoint, (node, state) => ArrayExtensions.Push<IChartPointView>(relatedViews, new IChartPointView[] { node }), null);
                }
            }

            return relatedViews;
        }
    }
    internal class LegendPlotBuilder : IPlotDataBuilder
    {
        /// <summary>
        /// The plot data is initialized before it is returned, so callers receive it ready to use.
        /// </summary>
        public IPlotData _buildPlotData(IPlotDefinition2 definition, IDataSource dataSource)
        {
            IPlotData plotData = CreatePlotData(definition, dataSource);
            plotData._initialize();
            return plotData;
        }
        protected IPlotData CreatePlotData(IPlotDefinition2 definition, IDataSource dataSource)
        {
            return new HierarchyPlot(dataSource, definition);
        }
    }
}
