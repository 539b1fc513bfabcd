/*
 * Base for one cartesian data point that keeps its plot, group, x value, y values and detail key.
 * After the base slice view is built, the constructor runs OnAfterInitialize and then
 * BindDataFields, which copies the x raw value into the point's Values() store under one or more
 * field names. When the filter state changes, the x value and every y value are removed from, or
 * added back to, the group's x and y dimensions. The owning series is not a constructor argument
 * and is attached later through _setSeries.
 */
using System.Collections.Generic;
using ScaleType = GrapeCity.DataVisualization.Options.ValueScaleType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal abstract class CartesianSeriesBase : FilterableSliceView, ICartesianPointDataModel, IDataPoint, IDataItemsHost, IInterfaceQuery
  {
    private readonly ICartesianPlotDataModel plot;
    private readonly ICartesianGroupDataModel group;
    private readonly IPointKeyProvider detailValue;
    private readonly IDimensionValue xValue;
    private readonly List<IDimensionValue> yValues;
    private ICartesianSeriesDataModel series;

    public abstract double? _value();

    public CartesianSeriesBase(
      ICartesianPlotDataModel plot,
      ICartesianGroupDataModel group,
      ISlice layoutDefinition,
      IDimensionValue xValue,
      List<IDimensionValue> yValues,
      IPointKeyProvider detailValue,
      IValueStore<string, AggregateValue> bindingInfos = null)
      : base(layoutDefinition, bindingInfos)
    {
      this.plot = plot;
      this.xValue = xValue;
      this.yValues = yValues;
      this.group = group;
      this.detailValue = detailValue;
      // Both hooks are virtual calls made inside the base constructor, so an override runs before
      // the derived class's constructor body and sees its own fields still unset.
      this.OnAfterInitialize();
      this.BindDataFields();
    }

    public ICartesianPlotDataModel Plot() => this.plot;

    public ICartesianSeriesDataModel _getSeries() => this.series;

    public void _setSeries(ICartesianSeriesDataModel series) => this.series = series;

    public ICartesianGroupDataModel _group() => this.group;

    public IDimensionValue _xValue() => this.xValue;

    public List<IDimensionValue> _yValues() => this.yValues;

    public IPointKeyProvider _detailValue() => this.detailValue;

    /// <summary>
    /// A filtered point takes its values out of the axes, and an unfiltered one puts them back. The
    /// x value goes to the group's x dimension and each y value to its y dimension.
    /// </summary>
    protected override void OnFilteredChanged(bool filtered)
    {
      IDimension xAxis = this._group()._x();
      IDimension yAxis = this._group()._y();
      this.UpdateAxisValue(xAxis, this.xValue, filtered);
      foreach (IDimensionValue yValue in this._yValues())
        this.UpdateAxisValue(yAxis, yValue, filtered);
    }

    private void UpdateAxisValue(IDimension axis, IDimensionValue value, bool filtered)
    {
      // Axes without an encoding definition, and axes whose default scale is category, keep their
      // values regardless of filtering.
      if (axis._getDefinition()._getEncodingDefinition() == null || axis._getDefinition()._getDefaultScaleType() == ScaleType.Category)
        return;
      if (filtered)
        axis._removeValue(value);
      else
        axis._addValue(value);
    }

    protected virtual void OnAfterInitialize()
    {
    }

    protected virtual void BindDataFields()
    {
      // Without an x value there is nothing to bind, so Values() is left untouched.
      if (this.xValue == null)
        return;
      ICartesianPlotDefinition plotDefinition = this.Plot()._cartesianPlotDefinition();
      IValueEncoding[] valueDefinitions = plotDefinition._valueDefinitions();
      ICategoryEncodingDefinition categoryEncodingsDefinition = plotDefinition._encodingsDefinition._getCartesianCategoryEncodingDefinition();
      // A category encoding takes precedence, and only its first data field name is used as the
      // key. The value definitions are consulted only when there is no category encoding.
      if (categoryEncodingsDefinition != null)
      {
        string key = categoryEncodingsDefinition._dataFieldDefinitions.Get<IDataFieldDefinition>(0)._dataField._name;
        this.Values()[key] = this.xValue.rawValue;
      }
      else if (valueDefinitions != null && valueDefinitions.Length != 0)
      {
        foreach (IValueEncoding valueDefinition in valueDefinitions)
        {
          // Every x-axis value encoding that has an x field writes the same x raw value under its
          // own field name, so a shared name is written more than once with the same value.
          if (valueDefinition is IXAxisValueEncoding xAxisEncoding)
          {
            IXFieldEncoding fieldEncodingDefinition = xAxisEncoding._getXFieldEncodingDefinition();
            if (fieldEncodingDefinition != null)
              this.Values()[fieldEncodingDefinition._getXDataFieldDefinition()._dataField._name] = this.xValue.rawValue;
          }
        }
      }
    }
  }
}
