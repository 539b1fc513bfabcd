/*
 * Builds the groups, series and points of a cartesian plot from its data source. _initialize first
 * creates one group per value definition, each with its own x and y axes. It then fills each
 * group's series list and queries the data for points, attaching every point to the series that
 * matches its detail key. Finally it appends each group's filtered series to SeriesList.
 * CreateDataPoints looks up the series made by BuildSeries, so BuildSeries must run first, and
 * FilterEmptySeries runs only once the points exist.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
using ScaleType = GrapeCity.DataVisualization.Options.ValueScaleType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class CartesianSeriesBuilder2 : CartesianPlotBase
  {
    public CartesianSeriesBuilder2(IDataSource decoder, ICartesianPlotDefinition plotDefinition)
      : base(decoder, plotDefinition)
    {
    }

    /// <summary>
    /// Groups follow the order of the value definitions. Each x axis is built from the definition's
    /// x field encoding, which is null when the definition is not an x-axis value encoding.
    /// </summary>
    protected List<ICartesianGroupDataModel> CreateGroups()
    {
      List<ICartesianGroupDataModel> objList = new List<ICartesianGroupDataModel>();
      // Declared outside the loop but reassigned on each pass, so each group gets the encoding of
      // its own value definition.
      IXFieldEncoding xFieldEncodingDefinition = null;
      foreach (IValueEncoding valueDefinition in this._cartesianPlotDefinition()._valueDefinitions())
      {
        xFieldEncodingDefinition = this.GetXFieldEncoding(valueDefinition);
        IDimension xAxis = this.BuildPrimaryAxis(xFieldEncodingDefinition, this.sourceData);
        IDimension axis = this.BuildSecondaryAxis(valueDefinition, this.sourceData);
        objList.Push<ICartesianGroupDataModel>(this.CreateGroup(xAxis, axis, xFieldEncodingDefinition, valueDefinition, this._dataSlices));
      }
      return objList;
    }

    public override void _initialize()
    {
      List<ICartesianGroupDataModel> groups = this.CreateGroups();
      this.BuildSeries(groups);
      this.Groups = groups;
      // PointBuffer receives the points of all groups in one list, in group order.
      this.PointBuffer = this.CreateDataPoints(groups);
      this.SeriesList = new List<ICartesianSeriesDataModel>();
      foreach (ICartesianGroupDataModel group in groups)
      {
        // Each group's series list first passes through FilterEmptySeries, and then that group's
        // filtered list is appended, so SeriesList keeps group order.
        this.FilterEmptySeries(group._seriesList());
        this.SeriesList.Push<ICartesianSeriesDataModel>(group._filteredSeriesList().toArray<ICartesianSeriesDataModel>());
      }
    }

    protected ISingleFieldDetailEncoding FindDetailDefinition()
    {
      List<ISingleFieldDetailEncoding> all = this._cartesianPlotDefinition()._detailDefinitions();
      // Detail definitions whose _group, cast to int, equals 2 are skipped. The first remaining
      // one wins, and null is returned when none remain.
      List<ISingleFieldDetailEncoding> matching = all.filter<ISingleFieldDetailEncoding>(detail => (int)detail._group != 2);
      return matching.Count <= 0 ? null : matching.Get<ISingleFieldDetailEncoding>(0);
    }

    /// <summary>
    /// Without a detail definition, each group gets at most one series over its own data slices,
    /// and a null result from CreateSeries is not added. With one, the data is grouped by the
    /// detail field using its sort definition, and every visited group node adds one series to
    /// every group.
    /// </summary>
    protected void BuildSeries(List<ICartesianGroupDataModel> valueFirstGroups)
    {
      ISingleFieldDetailEncoding detailProvider = this.FindDetailDefinition();
      if (detailProvider == null)
      {
        foreach (ICartesianGroupDataModel group in valueFirstGroups)
        {
          ICartesianSeriesDataModel series = this.CreateSeries(group, null, group._dataSlices);
          if (series != null)
            group._seriesList().Push<ICartesianSeriesDataModel>(series);
        }
        return;
      }
      IQueryBuilder query = QueryBuilderRegistry._defaultBuildInQueryBuilders()._dataSourceQuery(this.sourceData, null, this._definition()._pluginCollection);
      List<GroupingSpec> groupings = new List<GroupingSpec>();
      groupings.Push<GroupingSpec>(new GroupingSpec(new DataFieldDefinition(detailProvider._dataFieldDefinition, detailProvider._sortDefinition, null, default(DateMode?)), null));
      // Each node the depth-first traversal visits yields a series keyed by a DetailPointKey built
      // from the node's key. For example, three detail nodes and two groups give each group three
      // series.
      TreeTraversal._traverseDFS<IDataNode>(query.groupBy(groupings).query().groups, (node, index) =>
      {
        foreach (ICartesianGroupDataModel group in valueFirstGroups)
        {
          ICartesianSeriesDataModel series = this.CreateSeries(group, new DetailPointKey(detailProvider, node.Key), node._dataSlices);
          group._seriesList().Push<ICartesianSeriesDataModel>(series);
        }
      }, 0);
    }

    /// <summary>
    /// Points are made per group. The group's series are indexed by detail key, and its
    /// category-scale axis values are indexed by raw value. The data is then queried with the
    /// group's fields, filters and aggregates, and one point is built for each result item that has
    /// data slices.
    /// </summary>
    protected virtual List<ICartesianPointDataModel> CreateDataPoints(List<ICartesianGroupDataModel> groups)
    {
      IPointKeyProvider pointKey = null;
      ICartesianSeriesDataModel pointSeries = null;
      ISingleFieldDetailEncoding detailProvider = this.FindDetailDefinition();
      List<ICartesianPointDataModel> pointList = new List<ICartesianPointDataModel>();
      foreach (ICartesianGroupDataModel group in groups)
      {
        IDimension x = group._x();
        IDimension y = group._y();
        // Series without a detail value are not indexed, so they can be reached only as the
        // default first series.
        IValueStore<AggregateValue, ICartesianSeriesDataModel> seriesByDetail = new IValueStore<AggregateValue, ICartesianSeriesDataModel>();
        foreach (ICartesianSeriesDataModel series in group._seriesList())
        {
          if (series._detailValue() != null)
            seriesByDetail._set(series._detailValue()._key(), series);
        }
        IValueStore<AggregateValue, IDimensionValue> xValues = new IValueStore<AggregateValue, IDimensionValue>();
        // For a non-category x scale this store stays empty, so every point gets a newly created
        // DataValueItem instead of reusing an axis value.
        if (x._getDefinition()._getDefaultScaleType() == ScaleType.Category)
        {
          foreach (IDimensionValue dimensionValue in x._dimensionValues())
            xValues._set(dimensionValue.rawValue, dimensionValue);
        }
        IValueStore<AggregateValue, IDimensionValue> yValues = new IValueStore<AggregateValue, IDimensionValue>();
        if (y._getDefinition()._getDefaultScaleType() == ScaleType.Category)
        {
          foreach (IDimensionValue dimensionValue in y._dimensionValues())
            yValues._set(dimensionValue.rawValue, dimensionValue);
        }
        IXFieldEncoding xEncoding = group._xEncodingDefinition() is IXFieldEncoding ? group._xEncodingDefinition() as IXFieldEncoding : null;
        IXDataFieldEncoding yEncoding = group._yValueDefinition() is IXDataFieldEncoding ? group._yValueDefinition() as IXDataFieldEncoding : null;
        List<DataFieldFilter> filters = new List<DataFieldFilter>();
        List<DataFieldSpec> fields = new List<DataFieldSpec>();
        List<AggregateDefinition> aggregates = new List<AggregateDefinition>();
        IQueryBuilder query = QueryBuilderRegistry._defaultBuildInQueryBuilders()._dataSourceQuery(this.sourceData, null, this._definition()._pluginCollection);
        // Groups whose x encoding is not an IXFieldEncoding, or whose y definition is not an
        // IXDataFieldEncoding, produce no points at all.
        if (xEncoding != null && yEncoding != null)
        {
          fields.Push<DataFieldSpec>(new DataFieldSpec(xEncoding._getXDataFieldDefinition()));
          fields.Push<DataFieldSpec>(new DataFieldSpec(yEncoding._getDataFieldDefinition()));
          if (detailProvider != null)
            fields.Push<DataFieldSpec>(new DataFieldSpec(detailProvider._dataFieldDefinition));
          // An exclude-nulls flag adds a value filter on just that field, and the x and y flags
          // are checked independently.
          if (xEncoding._excludeNulls)
            filters.Push<DataFieldFilter>(new DataFieldFilter(new List<IDataFieldDefinition>()
            {
              xEncoding._getXDataFieldDefinition()
            }, FilterDefinition._valueFilter));
          if (yEncoding._excludeNulls)
            filters.Push<DataFieldFilter>(new DataFieldFilter(new List<IDataFieldDefinition>()
            {
              yEncoding._getDataFieldDefinition()
            }, FilterDefinition._valueFilter));
          // The y field is aggregated with the default Aggregate. Its name joins that aggregate's
          // text, a resource text and the y field name.
          aggregates.Push<AggregateDefinition>(new AggregateDefinition(yEncoding._getDataFieldDefinition(), default(Aggregate), ValueConverter.AggregateToString(default(Aggregate)) + TextResources.DecodeText("", 58145) + yEncoding._getDataFieldDefinition()._dataField._name));
          // Field, text and tooltip aggregates follow the y aggregate in this order.
          aggregates.Push<AggregateDefinition>(this.CollectFieldDefinitions().toArray<AggregateDefinition>());
          aggregates.Push<AggregateDefinition>(this.CollectTextFields().toArray<AggregateDefinition>());
          aggregates.Push<AggregateDefinition>(this.CollectTooltipFields().toArray<AggregateDefinition>());
          foreach (IDataSliceSource item in query.filter(filters).select(fields).aggregate(aggregates).query().items)
          {
            if (item._dataSlices._length > 0)
            {
              AggregateValue xRaw = item.Item._get(xEncoding._getXDataFieldDefinition()._dataField._name);
              // A raw value that matches an indexed category value reuses that dimension value;
              // any other raw value gets a new DataValueItem.
              IDimensionValue xValue = xValues._get(xRaw);
              if (xValue == null)
                xValue = new DataValueItem(xRaw, null, null);
              List<IDimensionValue> pointYValues = new List<IDimensionValue>();
              // The y value is read from the item under the y field name, and that key is then
              // looked up in the indexed y category values.
              AggregateValue key = item.Item._get(yEncoding._getDataFieldDefinition()._dataField._name);
              IDimensionValue yValue = yValues._get(key);
              if (yValue == null)
                yValue = new DataValueItem(key, null, null);
              pointYValues.Push<IDimensionValue>(yValue);
              // The key is reset for every item so that a previous item's detail key is never
              // carried over.
              pointKey = null;
              // By default a point belongs to the group's first series. With a detail definition,
              // the series is instead found by the item's detail key, and it is null when no
              // series has that key.
              pointSeries = group._seriesList().Get<ICartesianSeriesDataModel>(0);
              if (detailProvider != null)
              {
                pointKey = new DetailPointKey(detailProvider, item.Item._get(detailProvider._dataFieldDefinition._dataField._name));
                pointSeries = seriesByDetail._get(pointKey._key());
              }
              SingleSeriesPoint point = new SingleSeriesPoint(this, group, item._dataSlices, xValue, pointYValues, pointKey, item.Item);
              // A point without a series is still added to pointList and to the group's points,
              // but it is not attached to any series.
              if (pointSeries != null)
              {
                point._setSeries(pointSeries);
                pointSeries.points().Push<ICartesianPointDataModel>(point);
              }
              pointList.Push<ICartesianPointDataModel>(point);
              group._points().Push<ICartesianPointDataModel>(point);
            }
          }
        }
      }
      return pointList;
    }

    protected IXFieldEncoding GetXFieldEncoding(IValueEncoding valueDefinition)
    {
      // Returns null for any value definition that is not an x-axis value encoding.
      return valueDefinition is IXAxisValueEncoding xAxisEncoding ? xAxisEncoding._getXFieldEncodingDefinition() : null;
    }
  }
}
