/*
 * Registers plugins that build trendline expression views and asks them in turn for a view; it
 * also computes the combined data range of a trendline overlay's item views. The registry keeps
 * one shared instance that is created lazily. _overlayTrendlineExpression walks the entries that
 * Resolve returns for the given configs and plugin collection, and stops at the first builder that
 * yields a view. OverlayRangeProvider reads the paired x and y values of each view in the overlay
 * and drops points that fall outside any given limit. It then folds each view's extremes into one
 * PlotBounds.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    #region OverlayTrendlineExpressionPlugins
    internal class OverlayTrendlineExpressionPlugins : PluginRegistryBase<ITrendlineExpressionBuilder> {
        /// <summary>
        /// Shared instance, created on the first call of the accessor below and returned on every
        /// later call.
        /// </summary>
        private static OverlayTrendlineExpressionPlugins defaultPlugins;
        public const string _pluginType = "OverlayTrendlineExpression";
        /// <summary>
        /// Synchronized on a static method locks on the type, so two threads calling at once cannot
        /// both see null and build two registries.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static OverlayTrendlineExpressionPlugins _defaultBuildInOverlayTrendlineExpressionPlugins() {
            if (defaultPlugins == null) { defaultPlugins = new OverlayTrendlineExpressionPlugins(new System.Collections.Generic.List<ITrendlineExpressionBuilder>(), TextResources.DecodeText("", 59379)); }
            return defaultPlugins;
        }
        public OverlayTrendlineExpressionPlugins(System.Collections.Generic.List<ITrendlineExpressionBuilder> plugins, string name) : base(plugins, name) { }
        /// <summary>
        /// The as cast turns a plugin that lacks the builder interface into null instead of
        /// throwing.
        /// </summary>
        protected override ITrendlineExpressionBuilder CreateItem(IPlugin plugin) { return plugin as ITrendlineExpressionBuilder; }
        /// <summary>
        /// Entries are tried in the order Resolve gives them. The first builder that returns a
        /// non-null view wins, and later builders are not called. When no builder returns a view,
        /// or Resolve yields no entries, the result is null.
        /// </summary>
        public ITrendlineView _overlayTrendlineExpression(ITrendlineLabelView view, System.Collections.Generic.List<MathExpression> expressions, IPositioned position, System.Collections.Generic.List<IPluginConfig> configs, PluginCollection plugins = null) {
            using (System.Collections.Generic.List<PluginEntry<ITrendlineExpressionBuilder>>.Enumerator entries = Resolve(configs, plugins).GetEnumerator()) {
                while (entries.MoveNext()) {
                    ITrendlineView trendline = entries.Current.item.buildTrendlineExpression(view, expressions, position);
                    if (trendline != null) { return trendline; }
                }
            }
            return null;
        }
    }
    #endregion
    #region OverlayRangeProvider
    internal class OverlayRangeProvider : IRangeCalculator {
        private readonly ITrendlineOverlay overlay;
        /// <summary>
        /// Each limit is optional. A point is kept only when it lies within every limit that has a
        /// value, and both ends are inclusive. A new PlotBounds is made on each call, and its
        /// fields are assigned only from views that keep at least one point.
        /// </summary>
        public IOverlayRange getOverlayRange(System.Nullable<double> minXLimit = null, System.Nullable<double> maxXLimit = null, System.Nullable<double> minYLimit = null, System.Nullable<double> maxYLimit = null) {
            PlotBounds bounds = new PlotBounds();
            // first marks that bounds has not yet taken any view's extremes. The first view with a
            // kept point copies its values in directly instead of comparing them against unset
            // fields.
            bool first = ChartDataLoader.GetIntValue(1) != 0;
            System.Collections.Generic.List<ITrendlineLabelView> views = ArrayExtensions.asArray<ITrendlineLabelView>(overlay._itemViews());
            for (int viewIndex = ChartDataLoader.GetIntValue(0); viewIndex < views.Count; viewIndex += ChartDataLoader.GetIntValue(1)) {
                ITrendlineLabelView view = ArrayExtensions.Get<ITrendlineLabelView>(views, viewIndex);
                System.Collections.Generic.List<double> xValues = view.GetXValues();
                System.Collections.Generic.List<double> yValues = view.GetYValues();
                if (xValues != null && yValues != null && xValues.Count != 0 && yValues.Count != 0) {
                    // x and y are matched by position, so lists of different lengths cannot be
                    // paired. The exception carries both counts.
                    if (xValues.Count != yValues.Count) {
                        object[] args = new object[ChartDataLoader.GetIntValue(3)];
                        args[ChartDataLoader.GetIntValue(0)] = xValues.Count;
                        args[ChartDataLoader.GetIntValue(1)] = yValues.Count;
                        throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(36), args);
                    }
                    System.Nullable<double> maxX = null;
                    System.Nullable<double> minX = null;
                    System.Nullable<double> maxY = null;
                    System.Nullable<double> minY = null;
                    for (int pointIndex = ChartDataLoader.GetIntValue(0); pointIndex < xValues.Count; pointIndex += ChartDataLoader.GetIntValue(1)) {
                        double x = ArrayExtensions.Get<double>(xValues, pointIndex);
                        double y = ArrayExtensions.Get<double>(yValues, pointIndex);
                        // For example, with minXLimit 0 and maxYLimit 10, the points (-1, 5) and
                        // (3, 12) are skipped and (3, 5) is kept.
                        if (minXLimit.HasValue && x < minXLimit.GetValueOrDefault()) { continue; }
                        if (maxXLimit.HasValue && x > maxXLimit.GetValueOrDefault()) { continue; }
                        if (minYLimit.HasValue && y < minYLimit.GetValueOrDefault()) { continue; }
                        if (maxYLimit.HasValue && y > maxYLimit.GetValueOrDefault()) { continue; }
                        // A null running value means this view has kept no point yet, so the first
                        // kept point seeds it. For kept x values 4, 1 and 7, the view ends with
                        // minX 1 and maxX 7.
                        maxX = maxX != null ? MathHelper.max(Pair(maxX, x)) : x;
                        minX = minX != null ? MathHelper.min(Pair(minX, x)) : x;
                        maxY = maxY != null ? MathHelper.max(Pair(maxY, y)) : y;
                        minY = minY != null ? MathHelper.min(Pair(minY, y)) : y;
                    }
                    // All four are assigned together, so they are still null only when every point
                    // of the view was filtered out. Such a view leaves bounds unchanged.
                    if (maxX != null && minX != null && maxY != null && minY != null) {
                        if (first) {
                            bounds.maxX = maxX;
                            bounds.minX = minX;
                            bounds.maxY = maxY;
                            bounds.minY = minY;
                            first = false;
                            continue;
                        }
                        // Later views only widen the bounds. After a first view spanning x 1 to 7,
                        // a second view spanning x 0 to 5 gives minX 0 and maxX 7.
                        bounds.maxX = MathHelper.max(Pair(bounds.maxX, maxX));
                        bounds.minX = MathHelper.min(Pair(bounds.minX, minX));
                        bounds.maxY = MathHelper.max(Pair(bounds.maxY, maxY));
                        bounds.minY = MathHelper.min(Pair(bounds.minY, minY));
                    }
                }
            }
            return bounds;
        }
        /// <summary>
        /// Builds the argument array that MathHelper.max and min take, and puts the two values in
        /// the slots ChartDataLoader gives for them.
        /// </summary>
        private static System.Nullable<double>[] Pair(System.Nullable<double> first, System.Nullable<double> second) {
            System.Nullable<double>[] values = new System.Nullable<double>[ChartDataLoader.GetIntValue(3)];
            values[ChartDataLoader.GetIntValue(0)] = first;
            values[ChartDataLoader.GetIntValue(1)] = second;
            return values;
        }
        public OverlayRangeProvider(ITrendlineOverlay overlay) { this.overlay = overlay; }
    }
    #endregion
}
