/*
 * Builds open-high-low-close chart data from report fields. OhlcChartBuilder picks the category
 * and value encodings, and OhlcCategoryEncodingBuilder accepts a category only when its first
 * field is a date or string field. OhlcSeriesBuilder uses OhlcPointBuilder to turn stock field
 * definitions into linear value dimensions for the axes. It then queries the data source grouped
 * by the x field and wraps each result row in an OhlcPoint. Each OhlcPoint reads its four values
 * by position from its y values once initialized and uses the high-low spread as its own value.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// One data point of an OHLC series. The four dimension fields are filled in OnAfterInitialize,
    /// so the properties and getters below depend on that having run first.
    /// </summary>
    class OhlcPoint : CartesianSeriesBase, IStockValuePoint, ICartesianPointDataModel, IDataPoint, IDataItemsHost, IInterfaceQuery
    {
        private IDimensionValue m_high;
        private IDimensionValue m_low;
        private IDimensionValue m_open;
        private IDimensionValue m_close;
        /// <summary>
        /// Spread between high and low, computed in OnAfterInitialize; null when either bound is
        /// missing or NaN.
        /// </summary>
        private double? m_value;
        /// <summary>
        /// Kept only to build the OhlcValue returned from queryInterface.
        /// </summary>
        private readonly IFormatter m_formatter;
        public AggregateValue High {
            get
            {
                return m_high.rawValue;
            }
        }

        public AggregateValue Low {
            get
            {
                return m_low.rawValue;
            }
        }

        public AggregateValue Open {
            get
            {
                return m_open.rawValue;
            }
        }

        public AggregateValue close {
            get
            {
                return m_close.rawValue;
            }
        }
        /// <summary>
        /// Reports the high-low spread rather than any single price, so code that reads the point's
        /// value sees its range.
        /// </summary>
        public override double? _value() {
            return m_value;
        }

        public double? _getHigh()
        {
            return m_high._value();
        }

        public double? _getLow()
        {
            return m_low._value();
        }

        public double? _getOpen()
        {
            return m_open._value();
        }

        public double? _getClose()
        {
            return m_close._value();
        }

        /// <summary>
        /// Runs after base initialization because it reads the y values that the base stores. It
        /// then caches them as high, low, open and close.
        /// </summary>
        protected override void OnAfterInitialize() {
            base.OnAfterInitialize();

            // Requires at least two y values and passes the actual count to the exception so the
            // message can report it.
            if (this._yValues().Count < 2) {
                throw new ChartTypeException(GrapeCity.DataVisualization.Chart.ErrorCode.SeriesStockNotEnoughYValues, new object[] { _yValues().Count });
            }

            // Positions 0 to 3 are high, low, open and close. This matches the order in which
            // CreateDataPoints pushes the four values, so both places must change together.
            this.m_high = _yValues().Get(0);
            this.m_low = _yValues().Get(1);
            this.m_open = _yValues().Get(2);
            this.m_close = _yValues().Get(3);

            double? num = this.m_high._value();
            double? num2 = this.m_low._value();
            // Either bound being null or NaN makes the spread null. For example, high 12.5 and low
            // 10 give 2.5, but a null low gives null.
            if (DoubleHelper.isNaN(num) || !num.HasValue || DoubleHelper.isNaN(num2) || !num2.HasValue) {
                m_value = null;
                return;
            }
            m_value = num.Value - num2.Value;
        }
        /// <summary>
        /// Adds the four prices to the point's value dictionary after the base has bound its own
        /// fields. The keys come from TextResources, and each value is cast from the matching
        /// nullable getter.
        /// </summary>
        protected override void BindDataFields() {
            base.BindDataFields();
            Dictionary<string, AggregateValue> tmp = Values();
            tmp.SetEntry(TextResources.DecodeText("", 63503), (AggregateValue)this._getHigh());
            tmp.SetEntry(TextResources.DecodeText("", 60889), (AggregateValue)this._getLow());
            tmp.SetEntry(TextResources.DecodeText("", 58965), (AggregateValue)this._getOpen());
            tmp.SetEntry(TextResources.DecodeText("", 63318), (AggregateValue)this._getClose());
        }
        /// <summary>
        /// Every argument except the formatter goes to the base constructor; the formatter is
        /// stored for queryInterface.
        /// </summary>
        public OhlcPoint(ICartesianPlotDataModel a, ICartesianGroupDataModel b, ISlice c, IDimensionValue d, List<IDimensionValue> e, IPointKeyProvider f, IFormatter g, IValueStore<string, AggregateValue> h)
            : base(a, b, c, d, e, f, h) {
            this.m_formatter = g;
        }

        /// <summary>
        /// When the name "P" is requested, returns a new OhlcValue built from the current four
        /// prices and the stored formatter. Any other name is handled by the base class.
        /// </summary>
        public override IInterfaceQuery queryInterface(string a) {
            if (a == "P") {
                return new OhlcValue(this._getHigh(), this._getLow(), this._getOpen(), this._getClose(), this.m_formatter);
            }
            return base.queryInterface(a);
        }
    }

    /// <summary>
    /// Series builder that replaces the axis dimensions and point creation of the cartesian base
    /// with OHLC-specific versions.
    /// </summary>
    class OhlcSeriesBuilder : CartesianSeriesBuilder2 {
        public OhlcSeriesBuilder(IDataSource a, ICartesianPlotDefinition b) : base(a, b) {
        }

        /// <summary>
        /// Uses the first horizontal axis option, or null if none exists. Falls back to the base
        /// dimension when OhlcPointBuilder returns none, which happens for a null encoding or one
        /// that is neither a stock nor a transaction encoding.
        /// </summary>
        protected override IDimension BuildPrimaryAxis(EncodingDefinition a, IDataSource b) {
            OhlcPointBuilder pointBuilder = new OhlcPointBuilder();
            List<IAxis2> list = this._definition()._axisOptions.filter((IAxis2 axis) => axis.type == AxisType.horizontal);
            IDimension dimension = pointBuilder.build(a, (list.Count > 0) ? list.Get(0) : null);
            if (dimension != null) {
                return dimension;
            }
            return base.BuildPrimaryAxis(a, b);
        }

        /// <summary>
        /// Same as BuildPrimaryAxis, but passes the first vertical axis option.
        /// </summary>
        protected override IDimension BuildSecondaryAxis(EncodingDefinition a, IDataSource b) {
            OhlcPointBuilder pointBuilder = new OhlcPointBuilder();
            List<IAxis2> list = this._definition()._axisOptions.filter((IAxis2 axis) => axis.type == AxisType.vertical);
            IDimension dimension = pointBuilder.build(a, (list.Count > 0) ? list.Get(0) : null);
            if (dimension != null) {
                return dimension;
            }
            return base.BuildSecondaryAxis(a, b);
        }


        /// <summary>
        /// Builds one OhlcPoint per query result row for each group. Each point is added to the
        /// returned list and to its group's points, and also to a series when one can be found. A
        /// group whose x encoding or y encoding is not of the expected type produces no points.
        /// </summary>
        protected override List<ICartesianPointDataModel> CreateDataPoints(List<ICartesianGroupDataModel> a) {
            IPointKeyProvider categoryValues = null;
            ICartesianSeriesDataModel seriesGroup = null;
            ISingleFieldDetailEncoding detailDefinition = FindDetailDefinition();
            // One formatter is built for the whole call and shared by every point created below.
            IFormatter formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, this._definition()._pluginCollection);
            List<ICartesianPointDataModel> items = new List<ICartesianPointDataModel>();
            foreach (ICartesianGroupDataModel seriesChartDataSource in a) {
                IDimension category = seriesChartDataSource._x();
                IDimension valueDimension = seriesChartDataSource._y();

                // Maps each series' detail key to the series, so rows carrying a detail value can
                // find their series. Series without a detail value are left out of the map.
                IValueStore<AggregateValue, ICartesianSeriesDataModel> dictionary3 = new IValueStore<AggregateValue, ICartesianSeriesDataModel>();
                foreach (ICartesianSeriesDataModel series in seriesChartDataSource._seriesList()) {
                    if (series._detailValue() != null) {
                        dictionary3._set(series._detailValue()._key(), series);
                    }
                }

                IValueStore<AggregateValue, IDimensionValue> dictionary4 = new IValueStore<AggregateValue, IDimensionValue>();
                if (category._getDefinition()._getDefaultScaleType() == 0) {
                    foreach (IDimensionValue group in category._dimensionValues()) {
                        dictionary4._set(group.rawValue, group);
                    }
                }

                IValueStore<AggregateValue, IDimensionValue> dictionary2 = new IValueStore<AggregateValue, IDimensionValue>();
                if (valueDimension._getDefinition()._getDefaultScaleType() == 0) {
                    foreach (IDimensionValue group in valueDimension._dimensionValues()) {
                        dictionary2._set(group.rawValue, group);
                    }
                }
                IXFieldEncoding xEncodingDefinition = seriesChartDataSource._xEncodingDefinition() as IXFieldEncoding;
                IStockFieldDefinitions stockValueEncodingDefinition = seriesChartDataSource._yValueDefinition() as IStockFieldDefinitions;
                List<DataFieldFilter> groupByItems = new List<DataFieldFilter>();
                List<DataFieldSpec> summaryByItems = new List<DataFieldSpec>();
                List<AggregateDefinition> filters = new List<AggregateDefinition>();

                IQueryBuilder iDataSourceQuery = QueryBuilderRegistry._defaultBuildInQueryBuilders()._dataSourceQuery(this.sourceData, null, this._definition()._pluginCollection);
                if (xEncodingDefinition != null && stockValueEncodingDefinition != null) {
                    INumberDataFieldDefinition highFieldDefinition = stockValueEncodingDefinition._highFieldDefinition;
                    INumberDataFieldDefinition lowFieldDefinition = stockValueEncodingDefinition._lowFieldDefinition;
                    INumberDataFieldDefinition openFieldDefinition = stockValueEncodingDefinition._openFieldDefinition;
                    INumberDataFieldDefinition closeFieldDefinition = stockValueEncodingDefinition._closeFieldDefinition;
                    // The selected fields are the x field, each stock field that is set, and the
                    // detail field if there is one. The values of these same fields are read back
                    // from each result row below.
                    summaryByItems.Push(new DataFieldSpec(xEncodingDefinition._getXDataFieldDefinition()));
                    if (highFieldDefinition != null) {
                        summaryByItems.Push(new DataFieldSpec(highFieldDefinition));
                    }
                    if (lowFieldDefinition != null) {
                        summaryByItems.Push(new DataFieldSpec(lowFieldDefinition));
                    }
                    if (openFieldDefinition != null) {
                        summaryByItems.Push(new DataFieldSpec(openFieldDefinition));
                    }
                    if (closeFieldDefinition != null) {
                        summaryByItems.Push(new DataFieldSpec(closeFieldDefinition));
                    }

                    if (detailDefinition != null) {
                        summaryByItems.Push(new DataFieldSpec(detailDefinition._dataFieldDefinition));
                    }

                    // An exclude-nulls setting on the x encoding adds a value filter on the x
                    // field.
                    if (xEncodingDefinition._excludeNulls) {
                        groupByItems.Push(new DataFieldFilter(new List<IDataFieldDefinition>
                        {
                            xEncodingDefinition._getXDataFieldDefinition()
                        }, FilterDefinition._valueFilter));
                    }

                    // Exclude-nulls on the stock encoding adds one value filter that covers all of
                    // the present price fields together.
                    if (stockValueEncodingDefinition._excludeNulls) {
                        List<IDataFieldDefinition> list = new List<IDataFieldDefinition>();
                        if (highFieldDefinition != null) {
                            list.Push(highFieldDefinition);
                        }
                        if (lowFieldDefinition != null) {
                            list.Push(lowFieldDefinition);
                        }
                        if (openFieldDefinition != null) {
                            list.Push(openFieldDefinition);
                        }
                        if (closeFieldDefinition != null) {
                            list.Push(closeFieldDefinition);
                        }

                        groupByItems.Push(new DataFieldFilter(list, FilterDefinition._valueFilter));
                    }
                    filters.Push(CollectFieldDefinitions().toArray());
                    filters.Push(CollectTextFields().toArray());
                    filters.Push(CollectTooltipFields().toArray());

                    // Filtering, selection and aggregation are applied in that order before the
                    // query runs. Rows with no data slices are skipped.
                    foreach (IDataSliceSource item in iDataSourceQuery.filter(groupByItems).select(summaryByItems).aggregate(filters).query()
                        .items) {
                        if (item._dataSlices._length <= 0) {
                            continue;
                        }
                        AggregateValue key = item.Item._get(xEncodingDefinition._getXDataFieldDefinition()._dataField._name);
                        // Reuses the matching category value when one was indexed, so points share
                        // the category dimension's values. Otherwise it wraps the raw key in a new
                        // DataValueItem.
                        IDimensionValue iDataPointTuple = dictionary4._get(key);
                        if (iDataPointTuple == null) {
                            iDataPointTuple = new DataValueItem(key, null, null);
                        }
                        List<IDimensionValue> dataPointTupleList = new List<IDimensionValue>();
                        AggregateValue key2 = (highFieldDefinition != null) ? item.Item._get(highFieldDefinition._dataField._name) : null;
                        AggregateValue key3 = (lowFieldDefinition != null) ? item.Item._get(lowFieldDefinition._dataField._name) : null;
                        AggregateValue key4 = (openFieldDefinition != null) ? item.Item._get(openFieldDefinition._dataField._name) : null;
                        AggregateValue key5 = (closeFieldDefinition != null) ? item.Item._get(closeFieldDefinition._dataField._name) : null;
                        // All four values are pushed even when a field is absent, in which case
                        // its key is null. This keeps the high, low, open and close positions
                        // fixed for OhlcPoint.
                        dataPointTupleList.Push(new DataValueItem(key2, null, null));
                        dataPointTupleList.Push(new DataValueItem(key3, null, null));
                        dataPointTupleList.Push(new DataValueItem(key4, null, null));
                        dataPointTupleList.Push(new DataValueItem(key5, null, null));

                        // Reset for every row so a detail key from a previous row is never carried
                        // over. Without a detail definition the point goes to the group's first
                        // series.
                        categoryValues = null;
                        seriesGroup = seriesChartDataSource._seriesList().Get(0);
                        if (detailDefinition != null) {
                            categoryValues = new DetailPointKey(detailDefinition, item.Item._get(detailDefinition._dataFieldDefinition._dataField._name));
                            // With a detail definition, the series is looked up by the row's
                            // detail value. It can be null when no series has that key.
                            seriesGroup = dictionary3._get(categoryValues._key());
                        }

                        OhlcPoint stockPoint = new OhlcPoint(this, seriesChartDataSource, item._dataSlices, iDataPointTuple, dataPointTupleList, categoryValues, formatter, item.Item);
                        // A point with no series found is still added to the returned list and to
                        // the group's points, but it is not attached to any series.
                        if (seriesGroup != null) {
                            stockPoint._setSeries(seriesGroup);
                            seriesGroup.points().Push(stockPoint);
                        }

                        items.Push(stockPoint);
                        seriesChartDataSource._points().Push(stockPoint);
                    }
                }
            }

            return items;
        }
    }

    /// <summary>
    /// Category encoding builder that keeps the base category definition only for date or string
    /// fields.
    /// </summary>
    internal class OhlcCategoryEncodingBuilder : CategoryEncodingDefinitionBuilder
    {
        public override ICategoryEncodingDefinition _buildCategoryEncodingDefinition(IPlotDefinition2 a, ISortOptions b)
        {
            ICategoryEncodingDefinition categoryEncodingDefinition = base._buildCategoryEncodingDefinition(a, b);
            if (categoryEncodingDefinition != null) {
                IDataFieldDefinition dimfieldDefinition = null;
                // Only the first data field decides the outcome. An empty field list, a null base
                // result, or any other field type returns null, so the chart gets no category
                // encoding.
                List<IDataFieldDefinition> dataFieldDefinitions = categoryEncodingDefinition._dataFieldDefinitions;
                if (dataFieldDefinitions.Count > 0) {
                    dimfieldDefinition = dataFieldDefinitions.Get(0);
                }
                if (dimfieldDefinition != null) {
                    if (dimfieldDefinition._dataField is IDateFieldDefinition) {
                        return categoryEncodingDefinition;
                    }
                    if (dimfieldDefinition._dataField is IStringDataField) {
                        return categoryEncodingDefinition;
                    }
                }
            }
            return null;
        }

        public OhlcCategoryEncodingBuilder() {
        }

        /// <summary>
        /// Shared instance passed to the OhlcChartBuilder base constructor.
        /// </summary>
        public static readonly OhlcCategoryEncodingBuilder _categoryEncodingDefinitionBuilder = new OhlcCategoryEncodingBuilder();
    }

    /// <summary>
    /// Turns a stock or transaction encoding into a linear value dimension labelled from the
    /// encoding.
    /// </summary>
    internal class OhlcPointBuilder {
        public IDimension build(EncodingDefinition a, IAxis2 b) {
            if (a == null) {
                return null;
            }

            if (a is IStockFieldDefinitions) {
                IStockFieldDefinitions stockPoint = a as IStockFieldDefinitions;
                // Fields are listed in high, low, open, close order and the unset ones are
                // dropped. For example, with only high and low set, the dimension spans those two
                // fields in that order.
                List<INumberDataFieldDefinition> list = new List<INumberDataFieldDefinition>() {
                    stockPoint._highFieldDefinition,
                    stockPoint._lowFieldDefinition,
                    stockPoint._openFieldDefinition,
                    stockPoint._closeFieldDefinition
                };

                List<INumberDataFieldDefinition> source = list.filter((INumberDataFieldDefinition field) => field != null);
                return new Dimension2(new ValueSeriesDefinition(a, source.asArray<IDataFieldDefinition>(), ValueScaleType.linear), stockPoint._getLabel());
            } else if (a is ITransactionFieldDefinition) {
                ITransactionFieldDefinition stockPoint = a as ITransactionFieldDefinition;
                return new Dimension2(new ValueSeriesDefinition(a, new List<IDataFieldDefinition> { stockPoint._transactionDataFieldDefinition }, ValueScaleType.linear), stockPoint._getLabel());
            }
            return null;
        }
    }

    /// <summary>
    /// Chart encoding builder for OHLC charts. It uses the OHLC category rules, and its remaining
    /// overrides return empty or null, so the base builder gets no detail encodings, tooltip
    /// content or shape, size or color legends from them.
    /// </summary>
    internal class OhlcChartBuilder : ChartEncodingBuilder
    {
        public OhlcChartBuilder() : base(OhlcCategoryEncodingBuilder._categoryEncodingDefinitionBuilder, null) {
        }

        /// <summary>
        /// With a category encoding, only the OHLC value encoding is tried. Without one, a stock x
        /// encoding is tried first, then a date encoding, and the first non-null result wins. If
        /// nothing matches, the result is null.
        /// </summary>
        protected override IValueEncoding BuildValueEncoding(IPlotDefinition2 a, IFieldAggregate b, IEncodingsDefinition c) {
            IValueEncoding valueEncodingDefinition = null;
            if (c._categoryEncodingDefinition != null) {
                valueEncodingDefinition = OhlcValueEncodingBuilder._valueEncodingDefinitionBuilder._buildValueEncodingDefinition(a, b);
                if (valueEncodingDefinition != null) {
                    return valueEncodingDefinition;
                }

            } else {
                valueEncodingDefinition = StockXValueEncodingBuilder._valueEncodingDefinitionBuilder._buildValueEncodingDefinition(a, b);
                if (valueEncodingDefinition != null) {
                    return valueEncodingDefinition;
                }

                valueEncodingDefinition = DateValueEncodingBuilder2._valueEncodingDefinitionBuilder._buildValueEncodingDefinition(a, b);
                if (valueEncodingDefinition != null) {
                    return valueEncodingDefinition;
                }
            }

            return null;
        }

        /// <summary>
        /// Always empty, so CreateDataPoints normally finds no detail definition and places each
        /// point in its group's first series.
        /// </summary>
        protected override List<IDetailEncoding> BuildDetailEncodings(IPlotDefinition2 a, List<IGroupSort> b, IEncodingsDefinition c) {
            return new List<IDetailEncoding>();
        }

        protected override IAggregatedFieldEncoding BuildTooltipContentEncoding(IPlotDefinition2 a, IAggregateOnly b, IEncodingsDefinition c) {
            return null;
        }

        protected override ILegendDefinition BuildShapeEncodingLegend(IPlotDefinition2 a, AggregateEncoding b, IEncodingsDefinition c) {
            return null;
        }

        protected override ILegendDefinition BuildSizeEncodingLegend(IPlotDefinition2 a, BinEncoding b, IEncodingsDefinition c) {
            return null;
        }

        protected override ILegendDefinition BuildColorEncodingLegend(IPlotDefinition2 a, IGroupedItems b, IEncodingsDefinition c) {
            return null;
        }
    }
}
