/*
 * Turns a series slice's point views into parallel lists of x values, y values, points and
 * original positions for trendline fitting, and supplies the text style for trendline expression
 * labels. extract keeps only unfiltered points that have a usable x value. It takes y from
 * getAxisYValue, which picks one end of a range, a difference from the previous value, or the
 * plain value. TrendlineExpressionTextStylePolicyBuilders asks resolved plugins for a style policy
 * and falls back to the shared default policy when none supplies one.
 */
using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    #region TrendlineDataExtractor
    internal class TrendlineDataExtractor {
        /// <summary>
        /// Returns null when the slice has no point views. Otherwise the four lists grow in step,
        /// one entry per kept point, so position i in each list refers to the same point. When
        /// useXPosition is set, x comes from the point's position instead of the group's x scale
        /// value.
        /// </summary>
        public static ITrendlineData extract(SeriesSlice slice, bool useDifference = false, bool useXPosition = false) {
            System.Collections.Generic.List<System.Nullable<double>> yValues = default;
            System.Collections.Generic.List<ICartesianPointView> pointViews = default;
            System.Collections.Generic.List<double> indices = default;
            double index = default;
            System.Collections.Generic.List<ICartesianPointView> points = slice._pointViews();
            if (points == null || points.Count == 0) { return null; }
            System.Collections.Generic.List<System.Nullable<double>> xValues = new System.Collections.Generic.List<System.Nullable<double>>();
            pointViews = new System.Collections.Generic.List<ICartesianPointView>();
            indices = new System.Collections.Generic.List<double>();
            yValues = new System.Collections.Generic.List<System.Nullable<double>>();
            // Each kept point's loop counter is stored in indices, so indices records where the
            // point sat in the slice's full list, including points that were skipped. For example,
            // if the second of three points is filtered out, indices holds the counters of the
            // first and third points.
            for (index = ChartDataLoader.GetDoubleValue(0); index < points.Count; index += ChartDataLoader.GetDoubleValue(1)) {
                ICartesianPointView point = ArrayExtensions.Get<ICartesianPointView>(points, index);
                if (!point._isFiltered()) {
                    // The y value can be null, and such a point is still kept. Only the x check
                    // below can drop a point.
                    System.Nullable<double> y = getAxisYValue(point, useDifference, slice.isLower, slice.isRange);
                    System.Nullable<double> x = default;
                    if (useXPosition) { x = point._getXPos(); }
                    else { x = getAxisXValue(point); }
                    // x must be non-null and not NaN. y gets no such check.
                    if (x != null && !DoubleHelper.isNaN(x)) {
                        // Push takes an array, so Single wraps each value in a one-item array.
                        ArrayExtensions.Push<System.Nullable<double>>(xValues, Single(x));
                        ArrayExtensions.Push<ICartesianPointView>(pointViews, Single(point));
                        ArrayExtensions.Push<System.Nullable<double>>(yValues, Single(y));
                        ArrayExtensions.Push<double>(indices, Single(index));
                    }
                }
            }
            return new TrendlineDataItem { XValues = xValues, YValues = yValues, points = pointViews, index = indices };
        }
        /// <summary>
        /// Returns null when the point has no display value. For a range series, isLower selects
        /// previous as the lower end, and the value field is used otherwise; useDifference is
        /// ignored in that case. With useDifference and a non-null previous, the result is value
        /// minus previous: value 12 and previous 5 give 7. A null value is replaced by
        /// ChartDataLoader.GetDoubleValue(0) in that case. When previous is null, the plain value
        /// is returned.
        /// </summary>
        public static System.Nullable<double> getAxisYValue(ICartesianPointView point, bool useDifference, bool isLower, bool isRange = false) {
            IPreviousValue displayValue = point._getDisplayValue();
            if (displayValue != null) {
                if (isRange) {
                    if (isLower) { return displayValue.previous; }
                    return displayValue.value;
                }
                if (useDifference) {
                    System.Nullable<double> previous = displayValue.previous;
                    if (previous != null) { return ((displayValue.value != null) ? displayValue.value.Value : ChartDataLoader.GetDoubleValue(0)) - previous.GetValueOrDefault(); }
                }
                return displayValue.value;
            }
            return default;
        }
        /// <summary>
        /// Goes through the point's series view and group view, so x is the group's x scale value
        /// for this point. That value may be null, and extract then skips the point.
        /// </summary>
        public static System.Nullable<double> getAxisXValue(ICartesianPointView point) { return point._getCartesianSeriesView()._getCartesianGroupView()._getXScaleValue(point); }
        /// <summary>
        /// Wraps one item in an array for ArrayExtensions.Push, with the array size and slot taken
        /// from ChartDataLoader.
        /// </summary>
        private static T[] Single<T>(T item) {
            T[] items = new T[ChartDataLoader.GetIntValue(1)];
            items[ChartDataLoader.GetIntValue(0)] = item;
            return items;
        }
    }
    #endregion
    #region TrendlineDataItem
    /// <summary>
    /// Plain holder for the four parallel lists that extract fills. The setters store the given
    /// list references as they are.
    /// </summary>
    internal class TrendlineDataItem : ITrendlineData {
        private System.Collections.Generic.List<System.Nullable<double>> xValues;
        private System.Collections.Generic.List<System.Nullable<double>> yValues;
        private System.Collections.Generic.List<ICartesianPointView> pointViews;
        private System.Collections.Generic.List<double> indices;
        public System.Collections.Generic.List<System.Nullable<double>> XValues { get { return xValues; } set { xValues = value; } }
        public System.Collections.Generic.List<System.Nullable<double>> YValues { get { return yValues; } set { yValues = value; } }
        public System.Collections.Generic.List<ICartesianPointView> points { get { return pointViews; } set { pointViews = value; } }
        public System.Collections.Generic.List<double> index { get { return indices; } set { indices = value; } }
    }
    #endregion
    #region TrendlineExpressionTextStylePolicyBuilders
    /// <summary>
    /// Registry of plugins that can supply a text style policy for trendline expression labels,
    /// with a lazily created shared instance.
    /// </summary>
    internal class TrendlineExpressionTextStylePolicyBuilders : PluginRegistryBase<ITrendlineLabelPolicyOwner> {
        private static TrendlineExpressionTextStylePolicyBuilders defaultBuilders;
        public const string _pluginType = "TrendlineExpressionTextStylePolicyBuilder";
        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent first calls create only
        /// one registry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static TrendlineExpressionTextStylePolicyBuilders _defaultBuildInTrendlineExpressionTextStylePolicyBuilders() {
            if (defaultBuilders == null) { defaultBuilders = new TrendlineExpressionTextStylePolicyBuilders(new System.Collections.Generic.List<ITrendlineLabelPolicyOwner>(), TextResources.DecodeText("", 57894)); }
            return defaultBuilders;
        }
        public TrendlineExpressionTextStylePolicyBuilders(System.Collections.Generic.List<ITrendlineLabelPolicyOwner> plugins, string name) : base(plugins, name) { }
        protected override ITrendlineLabelPolicyOwner CreateItem(IPlugin plugin) { return plugin as ITrendlineLabelPolicyOwner; }
        /// <summary>
        /// The first resolved plugin that returns a non-null policy wins. When none does, the
        /// shared default instance is returned, so this method never returns null.
        /// </summary>
        public ITrendlineTextStylePolicy _trendlineExpressionTextStylePolicy(System.Collections.Generic.List<IPluginConfig> configs, PluginCollection plugins) {
            using (System.Collections.Generic.List<PluginEntry<ITrendlineLabelPolicyOwner>>.Enumerator entries = Resolve(configs, plugins).GetEnumerator()) {
                while (entries.MoveNext()) {
                    ITrendlineTextStylePolicy policy = entries.Current.item._buildTrendlineExpressionTextStylePolicy();
                    if (policy != null) { return policy; }
                }
            }
            return DefaultTrendlineExpressionTextStylePolicy._defaultTrendlineExpressionTextStylePolicy;
        }
    }
    #endregion
    #region DefaultTrendlineExpressionTextStylePolicy
    /// <summary>
    /// Has no fields of its own, so one shared instance serves every caller.
    /// </summary>
    internal class DefaultTrendlineExpressionTextStylePolicy : ITrendlineTextStylePolicy {
        public readonly static DefaultTrendlineExpressionTextStylePolicy _defaultTrendlineExpressionTextStylePolicy = new DefaultTrendlineExpressionTextStylePolicy();
        /// <summary>
        /// Builds a new style on each call, fills in font family, text fill, font style and size
        /// from fixed resources, and then passes the style and option to
        /// ChartOptionConverter._applyTextStyleOption before returning it.
        /// </summary>
        public IStyle2 _getTextStyle(TextStyle option, TrendlineOverlay2 overlay) {
            IStyle2 style = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
            style.fontFamily = TextResources.DecodeText("", 58831);
            style.textFill = TextResources.DecodeText("", 62230);
            style.fontStyle = (GrapeCity.DataVisualization.Chart.FontStyle)ChartDataLoader.GetIntValue(1);
            style.fontSize = TextResources.DecodeText("", 58003);
            ChartOptionConverter._applyTextStyleOption(style, option);
            return style;
        }
    }
    #endregion
}
