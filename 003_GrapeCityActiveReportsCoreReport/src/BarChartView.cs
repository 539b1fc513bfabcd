/*
 * Works out the geometry and layout settings for bar-style plots (rectangle, funnel and radial
 * variants) on top of the Cartesian plot view. Width, bottom, top and overlap values are read from
 * the plot-level bar option first and the global bar option second, then clamped and cached.
 * _analysisClusterGroups assigns each series a cluster name and an index inside that cluster, and
 * later steps read that index: _initAxis uses it for radial axis offsets and CollectStackedValues
 * uses it to group stacked values. Plugin registries supply the bar-width policy, cluster key
 * builders, point-space policy and point renderer, each built from the plot's plugin options.
 */
using GrapeCity.DataVisualization.Options;
using System;
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class BarChartView<TPlotArea> : CartesianPlotView2<TPlotArea, ICartesianGroupView, ICartesianSeriesView, IStackPointView>, IBarSeriesView, ICartesianPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding where TPlotArea : IPlotAreaView
    {
        /// <summary>
        /// The four cached values below start empty and are filled on first call of their getter;
        /// once set, later calls return the cached value without rereading the options.
        /// </summary>
        private System.Nullable<double> cachedBarWidth;
        private System.Nullable<double> cachedBarBottom;
        private System.Nullable<double> cachedBarTop;
        private System.Nullable<double> cachedBarOverlap;
        /// <summary>
        /// Stacked display values keyed first by bar index in cluster, then by x-value index; built
        /// lazily by _getStackedValueByPoint.
        /// </summary>
        private IValueStore<double, IValueStore<double, List<double?>>> stackedValues;
        private IRenderer3 barPointViewRender;
        /// <summary>
        /// Set in BuildVisualViews before the base builds visuals, so _getPointSpacePolicy returns
        /// null if called before that step.
        /// </summary>
        private IDonutShapeBuilder pointSpacePolicy;
        public BarChartView(TPlotArea plotArea, ICartesianPlotDefinition definition, ICartesianPlotDataModel dataModel) : base(plotArea, definition, dataModel)
        {
            this.cachedBarWidth = default(System.Nullable<double>);
            this.cachedBarBottom = default(System.Nullable<double>);
            this.cachedBarTop = default(System.Nullable<double>);
            this.cachedBarOverlap = default(System.Nullable<double>);
            this.stackedValues = null;
            pointSpacePolicy = null;
        }
        /// <summary>
        /// Every group gets a PieLabelViewFactory bound to this plot view and the group; the index
        /// argument is not used here.
        /// </summary>
        protected override ICartesianGroupView CreateGroupView(ICartesianGroupDataModel group, int index)
        {
            return new PieLabelViewFactory(this, group);
        }
        /// <summary>
        /// Axis mode 0 uses the default overlap renderer; every other mode sorts labels according
        /// to the data-point label option's overlappingLabels setting.
        /// </summary>
        public override ILabelRenderer _getDataLabelsRender()
        {
            if ((int)this.GetAxisMode() == 0)
            {
                return new DefaultOverlapRenderer(this);
            }
            return new SortedOverlapRenderer(this._dataPointDataLabelOption().overlappingLabels);
        }
        public IDonutShapeBuilder _getPointSpacePolicy()
        {
            return pointSpacePolicy;
        }
        public IChartOptionsSerializable _plotBarOption()
        {
            return _plotDefinition_._plotConfigOption.bar;
        }
        public IFunnelShape _globalBarOption()
        {
            return _plotDefinition_._getDvConfigOption().bar;
        }
        /// <summary>
        /// Base width is the larger of _barBottom and _barTop, taken only when the plot is not a
        /// funnel or the funnel type is 0. An explicit, non-NaN plot-level width wins over the
        /// global width. Either one is merged with the base width through MathHelper.max, and the
        /// plugin-selected width policy produces the final cached value.
        /// </summary>
        public double _barWidth()
        {
            if (this.cachedBarWidth.HasValue)
            {
                return (double)this.cachedBarWidth.Value;
            }
            double? width = null;
            // _isFunnel itself calls _barBottom and _barTop, so both caches are filled by this
            // point whichever branch runs.
            if (!this._isFunnel() || (int)this._globalBarOption().funnelType == 0)
            {
                width = MathHelper.larger(this._barBottom(), this._barTop());
            }
            if ((this._plotBarOption().width != null) && !DoubleHelper.isNaN(this._plotBarOption().width))
            {
                // The array is sized by a loaded count and holds the explicit width and the base
                // width at loaded slots; MathHelper.max then reduces it to one value.
                var widths = new double?[ChartDataLoader.GetIntValue(3)];
                widths[ChartDataLoader.GetIntValue(0)] = this._plotBarOption().width;
                widths[ChartDataLoader.GetIntValue(1)] = width;
                width = MathHelper.max(widths);
            }
            else if ((this._globalBarOption().width != null) && !DoubleHelper.isNaN(this._globalBarOption().width))
            {
                var widths = new double?[ChartDataLoader.GetIntValue(3)];
                widths[ChartDataLoader.GetIntValue(0)] = this._globalBarOption().width;
                widths[ChartDataLoader.GetIntValue(1)] = width;
                width = MathHelper.max(widths);
            }
            // The policy is chosen from the plot's plugin options and plugin collection, and it
            // receives this view so it can read other bar settings while building the width.
            var policy = BarWidthOptionPolicyRegistry._defaultBuildInBarWidthOptionPolicyBuilders()._barWidthOptionPolicy(this._plotDefinition_._plotConfigOption.plugins, this._plotDefinition_._pluginCollection);
            this.cachedBarWidth = policy.buildBarWidthOption(this, width);
            return (double)this.cachedBarWidth.Value;
        }
        /// <summary>
        /// Fallback chain: plot bottomWidth, global bottomWidth, plot width, global width. A null
        /// or NaN result caches a loaded default. Otherwise the value is clamped to the range
        /// between the two loaded bounds before caching.
        /// </summary>
        public double _barBottom()
        {
            if (this.cachedBarBottom.HasValue)
            {
                return (double)this.cachedBarBottom.Value;
            }
            double? width = this._plotBarOption().bottomWidth;
            if (width == null)
            {
                width = this._globalBarOption().bottomWidth;
            }
            if (width == null)
            {
                width = this._plotBarOption().width;
            }
            if (width == null)
            {
                width = this._globalBarOption().width;
            }
            if ((width == null) || DoubleHelper.isNaN(width))
            {
                this.cachedBarBottom = ChartDataLoader.GetDoubleValue(44);
            }
            else
            {
                // The upper bound is checked before the lower one, so if the loaded lower bound
                // were above the upper bound the lower bound would win.
                if (width > ChartDataLoader.GetIntValue(1))
                {
                    width = ((double)ChartDataLoader.GetIntValue(1));
                }
                if (width < ChartDataLoader.GetDoubleValue(0))
                {
                    width = ChartDataLoader.GetDoubleValue(0);
                }
                this.cachedBarBottom = ((double)width.Value);
            }
            return (double)this.cachedBarBottom.Value;
        }
        /// <summary>
        /// Mirrors _barBottom with topWidth in place of bottomWidth. The same fallback to the
        /// shared width options means a plot with only width set gets equal top and bottom, and
        /// _isFunnel then treats funnel type 0 as not a funnel.
        /// </summary>
        public double _barTop()
        {
            if (this.cachedBarTop.HasValue)
            {
                return (double)this.cachedBarTop.Value;
            }
            double? width = this._plotBarOption().topWidth;
            if (width == null)
            {
                width = this._globalBarOption().topWidth;
            }
            if (width == null)
            {
                width = this._plotBarOption().width;
            }
            if (width == null)
            {
                width = this._globalBarOption().width;
            }
            if ((width == null) || DoubleHelper.isNaN(width))
            {
                this.cachedBarTop = ChartDataLoader.GetDoubleValue(44);
            }
            else
            {
                if (width > ChartDataLoader.GetIntValue(1))
                {
                    width = ((double)ChartDataLoader.GetIntValue(1));
                }
                if (width < ChartDataLoader.GetDoubleValue(0))
                {
                    width = ChartDataLoader.GetDoubleValue(0);
                }
                this.cachedBarTop = ((double)width.Value);
            }
            return (double)this.cachedBarTop.Value;
        }
        /// <summary>
        /// Unlike the width getters, this value is neither cached nor clamped: a set plot or global
        /// neckHeight is returned as is, and null or NaN yields a loaded default.
        /// </summary>
        public double _neckHeight()
        {
            double? height = this._plotBarOption().neckHeight;
            if (height == null)
            {
                height = this._globalBarOption().neckHeight;
            }
            if ((height == null) || DoubleHelper.isNaN(height))
            {
                return ChartDataLoader.GetDoubleValue(0);
            }
            return (double)height.Value;
        }
        /// <summary>
        /// Overlap comes from the plot option, then the global option. Null or NaN caches a loaded
        /// default; otherwise it is clamped between -1 and a loaded upper bound. _getWidth uses it
        /// in its divisor.
        /// </summary>
        public double _barOverlap()
        {
            if (this.cachedBarOverlap.HasValue)
            {
                return (double)this.cachedBarOverlap.Value;
            }
            double? overlap = this._plotBarOption().overlap;
            if (overlap == null)
            {
                overlap = this._globalBarOption().overlap;
            }
            if ((overlap == null) || DoubleHelper.isNaN(overlap))
            {
                this.cachedBarOverlap = ChartDataLoader.GetDoubleValue(0);
            }
            else
            {
                if (overlap > ChartDataLoader.GetIntValue(1))
                {
                    overlap = ((double)ChartDataLoader.GetIntValue(1));
                }
                if (overlap < -1)
                {
                    overlap = ((double)(-1));
                }
                this.cachedBarOverlap = ((double)overlap.Value);
            }
            return (double)this.cachedBarOverlap.Value;
        }
        /// <summary>
        /// Delegates straight to _analysisClusterGroups without clearing the store, so keys already
        /// present keep their indexes and new keys are appended after them.
        /// </summary>
        public void _resetClusterGroups(IValueStore<string, IValueStore<string, double>> clusterGroups)
        {
            this._analysisClusterGroups(clusterGroups);
        }
        /// <summary>
        /// Fills clusterGroups as cluster name, then cluster key, then bar index, and stamps each
        /// series view with its cluster and bar index. The first time a key appears in a cluster it
        /// gets the current size of that cluster's map as its index, so keys seen in the order A,
        /// B, A get indexes 0, 1, 0. Series that share a key share an index, which makes them one
        /// stack.
        /// </summary>
        public void _analysisClusterGroups(IValueStore<string, IValueStore<string, double>> clusterGroups)
        {
            var plugins = this._plotDefinition_._plotConfigOption.plugins;
            var pluginCollection = this._plotDefinition_._pluginCollection;
            var keyBuilders = ClusterKeyBuilderRegistry._defaultBuildInClusterKeyBuilders()._clusterKeyBuilders(plugins, pluginCollection);
            // Builders are tried in registry order and the first non-null key wins; when all
            // return null the series is left without a cluster or bar index.
            ClusterKeyFactory buildClusterKey = (seriesView, seriesModel) =>
            {
                foreach (var builder in keyBuilders)
                {
                    string key = builder._buildClusterKey(seriesView, seriesModel, this.GetAxisMode());
                    if (key != null)
                    {
                        return key;
                    }
                }
                return null;
            };
            foreach (var groupView in this.GetGroupViews())
            {
                foreach (var seriesView in groupView._getCartesianSeriesViews())
                {
                    // Filtered series, and series that exclude nulls and hold only nulls, take no
                    // slot, so they don't widen the cluster.
                    if (seriesView._isFiltered())
                    {
                        continue;
                    }
                    ICartesianSeriesDataModel seriesModel = seriesView._getCartesianSeriesDataModel();
                    var valueDefinition = seriesModel._valueDefinition();
                    if ((valueDefinition != null) && (valueDefinition._excludeNulls && seriesModel._isNulls()))
                    {
                        continue;
                    }
                    string clusterName = this.GetClusterName(seriesModel);
                    IValueStore<string, double> clusterIndexes = null;
                    if (!clusterGroups._has(clusterName))
                    {
                        clusterIndexes = new IValueStore<string, double>();
                        clusterGroups._set(clusterName, clusterIndexes);
                    }
                    else
                    {
                        clusterIndexes = clusterGroups._get(clusterName);
                    }
                    string clusterKey = buildClusterKey(this, seriesModel);
                    if (clusterKey != null)
                    {
                        double barIndex = 0;
                        if (clusterIndexes._has(clusterKey))
                        {
                            barIndex = clusterIndexes._get(clusterKey);
                        }
                        else
                        {
                            barIndex = clusterIndexes._size;
                            clusterIndexes._set(clusterKey, barIndex);
                        }
                        ((object)seriesView as BarSeriesView)._setCluster(clusterName);
                        ((object)seriesView as BarSeriesView)._setBarIndexInCluster(barIndex);
                    }
                }
            }
        }
        /// <summary>
        /// The first group entry whose valueField equals the series' value identifier and whose key
        /// matches the series' detail key wins; a series without a detail value matches only an
        /// entry whose key is null. Unmatched series, or plots with no groups, all fall back to one
        /// shared default name.
        /// </summary>
        private string GetClusterName(ICartesianSeriesDataModel seriesModel)
        {
            string cluster = null;
            var groups = this._plotBarOption().groups;
            if ((groups != null) && (groups.Count > ChartDataLoader.GetIntValue(0)))
            {
                if (seriesModel._valueDefinition() != null)
                {
                    var identifier = seriesModel._valueDefinition()._getIdentifier();
                    foreach (var group in groups)
                    {
                        if ((identifier == group.valueField) && (seriesModel._detailValue() != null) && ChartOptionConverter._isDataEqualsConfigData(seriesModel._detailValue()._key(), group.key))
                        {
                            cluster = group.cluster;
                            break;
                        }
                        if ((identifier == group.valueField) && (seriesModel._detailValue() == null) && (group.key == null))
                        {
                            cluster = group.cluster;
                            break;
                        }
                    }
                }
            }
            if (cluster != null)
            {
                return cluster;
            }
            return "";
        }
        /// <summary>
        /// Uses the same matching rule as GetClusterName but returns that group's width; null means
        /// no explicit width, and _initAxis then falls back to _barWidth.
        /// </summary>
        public System.Nullable<double> __getClusterWidth(ICartesianSeriesDataModel seriesModel)
        {
            var groups = this._plotBarOption().groups;
            if (groups == null)
            {
                return default(System.Nullable<double>);
            }
            if (seriesModel._valueDefinition() != null)
            {
                var identifier = seriesModel._valueDefinition()._getIdentifier();
                foreach (var group in groups)
                {
                    if ((identifier == group.valueField) && (seriesModel._detailValue() != null) && ChartOptionConverter._isDataEqualsConfigData(seriesModel._detailValue()._key(), group.key))
                    {
                        return group.width;
                    }
                    if ((identifier == group.valueField) && (seriesModel._detailValue() == null) && (group.key == null))
                    {
                        return group.width;
                    }
                }
            }
            return default(System.Nullable<double>);
        }
        /// <summary>
        /// Reference equality limits this to the plot's own data-point label option. In axis mode 0
        /// an overlappingLabels value of 0 is overwritten on that shared option object before the
        /// base creates the container, so later readers of the option see the new value.
        /// </summary>
        protected override IDataLabelView _makeLabelContainerView_(IDataLabelDefinition labelDefinition)
        {
            var labelOption = this._dataPointDataLabelOption();
            if ((labelOption != null) && ((object)labelOption == (object)labelDefinition._getDataLabelOption()))
            {
                if ((int)this.GetAxisMode() == 0)
                {
                    if ((int)labelOption.overlappingLabels == 0)
                    {
                        labelOption.overlappingLabels = (GrapeCity.DataVisualization.Options.OverlappingLabels)ChartDataLoader.GetIntValue(1);
                    }
                }
            }
            return base._makeLabelContainerView_(labelDefinition);
        }
        /// <summary>
        /// Only axis mode 0 without a funnel yields the result of GetIntValue(1) != 0; every other
        /// combination yields the result of GetIntValue(0) != 0.
        /// </summary>
        public virtual bool _isRectangleBar()
        {
            if ((int)this.GetAxisMode() == 0)
            {
                if (!this._isFunnel())
                {
                    return ChartDataLoader.GetIntValue(1) != 0;
                }
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }
        /// <summary>
        /// Only in the loaded axis mode with swapped axes, this returns the GetIntValue(0) flag
        /// when the scale type matches a loaded type, when the data model is a category plot model,
        /// or when any value definition's x field is a string or basic data field. In all other
        /// cases the base decides.
        /// </summary>
        protected override bool ShouldExpandAxis(IAxisView axisView)
        {
            if ((int)this.GetAxisMode() == ChartDataLoader.GetIntValue(1))
            {
                if (this._isSwapedAxes())
                {
                    var scale = axisView._getDefinition()._option.scale;
                    if ((scale != null) && (scale.type == (GrapeCity.DataVisualization.Options.ValueScaleType)ChartDataLoader.GetIntValue(0)))
                    {
                        return ChartDataLoader.GetIntValue(0) != 0;
                    }
                    if (this._plotDataModel_ is ICategoryPlotModel)
                    {
                        return ChartDataLoader.GetIntValue(0) != 0;
                    }
                    var valueDefinitions = this._plotDefinition_._valueDefinitions();
                    // Value definitions that don't carry an x-field encoding are skipped, not
                    // treated as a match.
                    for (var index = ChartDataLoader.GetIntValue(0); index < valueDefinitions.Length; index += ChartDataLoader.GetIntValue(1))
                    {
                        var valueDefinition = valueDefinitions[index];
                        var dataFieldEncoding = (valueDefinition is IXDataFieldEncoding) ? ((IXDataFieldEncoding)valueDefinition) : null;
                        if (dataFieldEncoding != null)
                        {
                            var xFieldEncoding = dataFieldEncoding._getXFieldEncodingDefinition();
                            if ((xFieldEncoding._getXDataFieldDefinition()._dataField is IStringDataField) || (xFieldEncoding._getXDataFieldDefinition()._dataField is IBasicDataField))
                            {
                                return ChartDataLoader.GetIntValue(0) != 0;
                            }
                        }
                    }
                }
            }
            return base.ShouldExpandAxis(axisView);
        }
        /// <summary>
        /// Axis mode 0, the loaded mode 1, and the loaded mode 3 without swapped axes use a loaded
        /// padding when the x axis has a data tick scale, and the scaled minimum distance
        /// otherwise.
        /// </summary>
        protected override double GetDefaultPadding()
        {
            if (((int)this.GetAxisMode() == 0)
                || ((int)this.GetAxisMode() == ChartDataLoader.GetIntValue(1))
                || (((int)this.GetAxisMode() == ChartDataLoader.GetIntValue(3)) && !this._isSwapedAxes()))
            {
                if ((this._xAxisView() != null) && (this._xAxisView()._scaleModel._scale is IDataTickScale))
                {
                    return ChartDataLoader.GetDoubleValue(29);
                }
                return this.GetScaledMinDistance();
            }
            return base.GetDefaultPadding();
        }
        /// <summary>
        /// Overridden with an empty body, so the base scale settings step does nothing for this
        /// view.
        /// </summary>
        protected override void ApplyScaleSettings()
        {
        }
        /// <summary>
        /// The base layout preparation runs first so the group dimensions exist before the
        /// percentage step adds values to them.
        /// </summary>
        protected override void OnPrepareLayout()
        {
            base.OnPrepareLayout();
            this._percentageDimension();
        }
        /// <summary>
        /// In percentage mode, each group's y dimension gets an extra item holding the baseline
        /// value kept in zero whenever the whole domain lies on one side of that baseline. A domain
        /// entirely above it, for example, gains the baseline as its new minimum, so the axis range
        /// reaches it. Domains that already straddle the baseline, or have null bounds, are left
        /// alone.
        /// </summary>
        public void _percentageDimension()
        {
            if (this._isPercentage())
            {
                foreach (var group in this._plotDataModel_._groups())
                {
                    var dimension = group._y();
                    var domain = DomainCalculator._calculateDomain(dimension);
                    var min = domain.MinValue;
                    if (min != null)
                    {
                        System.Nullable<double> value = min;
                        double zero = ChartDataLoader.GetDoubleValue(0);
                        if (value > zero)
                        {
                            dimension._addValue(new DataValueItem((AggregateValue)ChartDataLoader.GetDoubleValue(0), null, null));
                        }
                    }
                    var max = domain.MaxValue;
                    if (max != null)
                    {
                        System.Nullable<double> value = max;
                        double zero = ChartDataLoader.GetDoubleValue(0);
                        if (value < zero)
                        {
                            dimension._addValue(new DataValueItem((AggregateValue)ChartDataLoader.GetDoubleValue(0), null, null));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Funnel type 0 counts as a funnel only when bottom and top widths differ. The loaded
        /// types 1 and 3 always count. Any other type does not.
        /// </summary>
        public bool _isFunnel()
        {
            var funnelType = this._globalBarOption().funnelType;
            if (((int)funnelType == 0) && (this._barBottom() != this._barTop()))
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }
            if ((int)funnelType == ChartDataLoader.GetIntValue(1))
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }
            if ((int)funnelType == ChartDataLoader.GetIntValue(3))
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }
        /// <summary>
        /// Never in axis mode 0. Otherwise the flag is OR-accumulated over groups: a group with no
        /// category-side encoding sets it, a group with no dimension is skipped, and a dimension's
        /// value count is compared against a loaded threshold. When set, the result depends on
        /// whether the radial coordinate system's bar extension reports a cluster value equal to a
        /// loaded constant.
        /// </summary>
        public bool _isPie()
        {
            if ((int)this.GetAxisMode() == 0)
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            bool hasSingleDataPoint = ChartDataLoader.GetIntValue(0) != 0;
            foreach (var group in this._plotDataModel_._groups())
            {
                // With swapped axes the category side is y, so both the dimension and its encoding
                // are taken from y instead of x.
                var dimension = this._isSwapedAxes() ? group._y() : group._x();
                EncodingDefinition encoding;
                if (!this._isSwapedAxes())
                {
                    encoding = group._xEncodingDefinition();
                }
                else
                {
                    encoding = group._yValueDefinition();
                }
                if (encoding == null)
                {
                    hasSingleDataPoint = ChartDataLoader.GetIntValue(1) != 0;
                    continue;
                }
                if (dimension == null)
                {
                    continue;
                }
                hasSingleDataPoint = ((dimension._dimensionValues().Count > ChartDataLoader.GetIntValue(1) ? 1 : 0) == ChartDataLoader.GetIntValue(0)) | hasSingleDataPoint;
            }
            if (!hasSingleDataPoint)
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            var clusterExtension = ClusterGroupTracker._barExtension(this._cartesianCoordinateSystemView());
            return clusterExtension._cluster() == ChartDataLoader.GetDoubleValue(1);
        }
        /// <summary>
        /// Built once on first request from the "bar" render builder and reused; it reads plugins
        /// through _plotOption.config, a different path from the other registries here, which read
        /// _plotConfigOption.
        /// </summary>
        public IRenderer3 _getBarPointViewRender()
        {
            if ((barPointViewRender == null))
            {
                barPointViewRender = ViewRenderBuilders._defaultBuildInViewRenderBuilders()._viewRender("bar", this, _plotDefinition_._plotOption.config.plugins, _plotDefinition_._pluginCollection);
            }
            return barPointViewRender;
        }
        /// <summary>
        /// Returns null when the series view count is at or below a loaded threshold. Otherwise the
        /// slot width is the minimum distance between dimension values times barWidth, divided by
        /// clusterCount + overlap - overlap * clusterCount. For example, distance 10, barWidth 0.6,
        /// 3 bars and overlap 0.5 gives 6 / (3 + 0.5 - 1.5) = 3; overlap -1 with 3 bars gives a
        /// divisor of 5.
        /// </summary>
        public double? _getWidth(double clusterCount, double barWidth)
        {
            if (SeriesViewCounter._calculateSeriesViewCount(this) <= ChartDataLoader.GetIntValue(0))
            {
                return default(System.Nullable<double>);
            }
            var minDistance = this._minDistanceInDimensionValues();
            // A missing minimum distance is replaced by a loaded value, so the computed width is
            // non-null from here on.
            if (minDistance == null)
            {
                minDistance = ((double)ChartDataLoader.GetIntValue(1));
            }
            var width = ((minDistance != null) ? minDistance.Value * barWidth : (double?)null);
            double divisor = clusterCount + this._barOverlap() - this._barOverlap() * clusterCount;
            if (width == null)
            {
                return default(System.Nullable<double>);
            }
            return width.Value / divisor;
        }
        /// <summary>
        /// For the two loaded axis modes without swapped axes, each series' cluster width is
        /// compared with a unit width, and the largest scaled difference becomes the candidate
        /// radius offset. Series whose horizontal axis uses a log scale are skipped. The candidate
        /// is then written to each group's horizontal radial axis, but only where it is smaller
        /// than that axis's current offset.
        /// </summary>
        public override void _initAxis()
        {
            base._initAxis();
            if (((int)this.GetAxisMode() == ChartDataLoader.GetIntValue(3)) || ((int)this.GetAxisMode() == ChartDataLoader.GetIntValue(1)))
            {
                if (!this._isSwapedAxes())
                {
                    // Starts from a loaded value; when that value is NaN, the first computed
                    // offset replaces it instead of being compared.
                    double radiusOffset = ChartDataLoader.GetDoubleValue(2);
                    var clusterExtension = ClusterGroupTracker._barExtension(this._cartesianCoordinateSystemView());
                    foreach (var groupView in this.GetGroupViews())
                    {
                        foreach (var seriesView in groupView._getCartesianSeriesViews())
                        {
                            var horizontalAxis = this._horizontalAxisView();
                            if ((horizontalAxis == null) || !(horizontalAxis._scaleModel._scale is ILogScale))
                            {
                                var cluster = ((object)seriesView as BarSeriesView)._getCluster();
                                // An explicit group width takes priority; a null or NaN group
                                // width falls back to the cached bar width.
                                var clusterPixelWidth = this.__getClusterWidth(seriesView._getCartesianSeriesDataModel());
                                if (DoubleHelper.isNaN(clusterPixelWidth) || (clusterPixelWidth == null))
                                {
                                    clusterPixelWidth = this._barWidth();
                                }
                                double? clusterValueStackWidth = this._getWidth(clusterExtension._clusterCount(cluster), (double)clusterPixelWidth.Value);
                                double? unitStackWidth = this._getWidth(clusterExtension._clusterCount(cluster), ChartDataLoader.GetDoubleValue(1));
                                if ((clusterValueStackWidth != null) && (unitStackWidth != null))
                                {
                                    // The difference between the slot width at the real cluster
                                    // width and the slot width at unit width is divided by a
                                    // loaded divisor to give this series' offset.
                                    double offset = (double)(clusterValueStackWidth - unitStackWidth).Value / ChartDataLoader.GetDoubleValue(16);
                                    if (DoubleHelper.isNaN(radiusOffset))
                                    {
                                        radiusOffset = offset;
                                    }
                                    else if (radiusOffset < offset)
                                    {
                                        radiusOffset = offset;
                                    }
                                }
                            }
                        }
                    }
                    if (!DoubleHelper.isNaN(radiusOffset))
                    {
                        foreach (var groupView in this.GetGroupViews())
                        {
                            var horizontalAxis = groupView._horizontalAxisView();
                            // The offset is applied only when it is below the axis's current
                            // value, so this step can only lower an existing radius offset.
                            if (!(radiusOffset < ((IRadialAxisLayout)(object)horizontalAxis)._getRadiusOffset()))
                            {
                                continue;
                            }
                            ((IRadialAxisLayout)(object)horizontalAxis)._setRadiusOffset(radiusOffset);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Outside pie mode the base decides. In pie mode, positions at or before the clamped
        /// origin flip the flag to the GetIntValue(0) result, and a reversed scale compares the
        /// flag against that same value. The method then returns GetIntValue(1) when the flag is
        /// set and -1 otherwise.
        /// </summary>
        public override double _xAxisDirection(double position)
        {
            if (!this._isPie())
            {
                return base._xAxisDirection(position);
            }
            bool reversed = this._xAxisView()._scaleModel._getReversed();
            bool isStartRotate = ChartDataLoader.GetIntValue(1) != 0;
            double start = this.ComputeClampedOrigin();
            if (position <= start)
            {
                isStartRotate = ChartDataLoader.GetIntValue(0) != 0;
            }
            if (reversed)
            {
                isStartRotate = (isStartRotate ? 1 : 0) == ChartDataLoader.GetIntValue(0);
            }
            return isStartRotate ? ChartDataLoader.GetIntValue(1) : -1;
        }
        /// <summary>
        /// The store must exist before the traversal, because CollectStackedValues writes into it.
        /// It is then filled once for the whole plot, and later calls only look up the point's bar
        /// index in its cluster and its x-value index. Null is returned when that bar index has no
        /// entry or the point has no x index.
        /// </summary>
        public List<System.Nullable<double>> _getStackedValueByPoint(IStackPointView pointView)
        {
            if ((stackedValues == null))
            {
                stackedValues = new IValueStore<double, IValueStore<double, List<double?>>>();
                this._traverseCartesianGroupView<IEventState>(CollectStackedValues, null);
            }
            var barIndex = ((object)pointView._getCartesianSeriesView() as IBarClusterView)._getBarIndexInCluster();
            System.Nullable<double> xValueIndex = pointView._getXValueIndex();
            var valuesByIndex = stackedValues._get(barIndex);
            if ((valuesByIndex != null) && (xValueIndex != null))
            {
                return valuesByIndex._get((double)xValueIndex.Value);
            }
            return null;
        }
        /// <summary>
        /// The point-space policy is rebuilt on every visual build and must be set before the base
        /// call, so point views built inside it can read it through _getPointSpacePolicy.
        /// </summary>
        protected override void BuildVisualViews(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            var plugins = _plotDefinition_._plotConfigOption.plugins;
            var pluginCollection = _plotDefinition_._pluginCollection;
            this.pointSpacePolicy = PointSpacePolicyRegistry._buildInPointSpacePolicyBuilders()._pointSpacePolicy(this, plugins, pluginCollection);
            base.BuildVisualViews(surface, bounds, state);
        }
        /// <summary>
        /// Lists are keyed by bar index alone, so the cluster name is not part of the key. Series
        /// stacked at one index add their display values to the same list at each x index, in
        /// traversal order; the first series' value comes before the second's. Series excluding
        /// nulls that are all nulls, and points without an x index, add nothing. Points with a null
        /// display value still create an empty list for their x index.
        /// </summary>
        private void CollectStackedValues(ICartesianGroupView groupView, IEventState state)
        {
            foreach (var seriesView in groupView._getCartesianSeriesViews())
            {
                var seriesModel = seriesView._getCartesianSeriesDataModel();
                var valueDefinition = seriesModel._valueDefinition();
                if ((valueDefinition != null) && (valueDefinition._excludeNulls && seriesModel._isNulls()))
                {
                    continue;
                }
                double barIndex = ((object)seriesView as IBarClusterView)._getBarIndexInCluster();
                var valuesByIndex = stackedValues._get(barIndex);
                if ((valuesByIndex == null))
                {
                    valuesByIndex = new IValueStore<double, List<double?>>();
                    stackedValues._set(barIndex, valuesByIndex);
                }
                foreach (var pointView in seriesView._getCartesianPointViews())
                {
                    System.Nullable<double> xValueIndex = pointView._getXValueIndex();
                    if ((xValueIndex == null))
                    {
                        continue;
                    }
                    var values = valuesByIndex._get((double)xValueIndex.Value);
                    if ((values == null))
                    {
                        values = new List<double?>();
                        valuesByIndex._set((double)xValueIndex.Value, values);
                    }
                    var displayValue = pointView._getDisplayValue();
                    if (displayValue != null)
                    {
                        // The display value is placed at a loaded slot of a loaded-size array, and
                        // that array is handed to ArrayExtensions.Push for appending to the list.
                        var items = new double?[ChartDataLoader.GetIntValue(1)];
                        items[ChartDataLoader.GetIntValue(0)] = displayValue.value;
                        ArrayExtensions.Push<double?>(values, items);
                    }
                }
            }
        }
    }
}
