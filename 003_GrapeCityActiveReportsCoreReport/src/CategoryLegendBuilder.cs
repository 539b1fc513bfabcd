/*
 * Builds one legend item for each distinct aggregate value of a bound field across a plot's chart
 * points, and records which points belong to each item. InitializeLegend gathers the points
 * through the default data-points policy and skips empty ones. It uses the legend's
 * _dataPointKeysMap both to spot a key seen for the first time and to group points under that key.
 * UpdateLegend then sorts the items and, depending on the legend type, assigns colors and shapes.
 * A color or symbol tied to the item's value wins; otherwise the next one comes from an iterator,
 * and the symbol iterator is cached on the legend itself.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class CategoryLegendBuilder : LegendBuilderBase<SymbolDefinitionHolder, DataFieldBinding>
  {
    public CategoryLegendBuilder(SymbolDefinitionHolder legend, DataFieldBinding binding) : base(legend, binding)
    {
    }

    /// <summary>
    /// Reads the point's aggregate of the binding's data field, using the binding's aggregate
    /// function; this value is the key that groups points into legend items.
    /// </summary>
    protected AggregateValue ReadPointAggregate(IChartPointView a, DataFieldBinding b)
    {
      return a._getAggregateValue(b._getFieldDefinition()._dataField, new Aggregate?(b._aggregate));
    }

    protected override void InitializeLegend(IPlotView2 a)
    {
      List<IPluginConfig> list1 = a._getDefinition()._plotAreaOption.plugins;
      PluginCollection c = a._getDefinition()._pluginCollection;
      // The order of these points sets the order in which items are first created, before
      // SortItems runs in UpdateLegend.
      List<IChartPointView> list2 = LegendPolicyBuilders._defaultBuildInLegendDataPointsPolicyBuilders()._dataPointsPolicy(this._legend, list1, c)._getPointViews(a, this._legend);
      // The formatter may be null, in which case labels fall back to the aggregate value's
      // toString.
      IFormatter _stringFormatting = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, a._getDefinition()._pluginCollection);
      List<PointLegendItem> items = new List<PointLegendItem>();
      foreach (IChartPointView current in list2)
      {
        // Empty-model points are neither grouped nor able to create an item.
        if (current._isEmptyModel())
          continue;
        AggregateValue _aggregateValue = this.ReadPointAggregate(current, this._definition);
        List<IChartPointView> list3 = this._legend._dataPointKeysMap._get(_aggregateValue);
        // A null list means the key is new. For example, points with values A, B, A yield two
        // items, A and B, with the map holding A→[p1,p3] and B→[p2].
        if (list3 == null)
        {
          list3 = new List<IChartPointView>();
          this._legend._dataPointKeysMap._set(_aggregateValue, list3);
          string label = _stringFormatting != null ? _stringFormatting.format(this._definition._getFieldDefinition()._format, _aggregateValue, null) : _aggregateValue.toString();
          // The aggregate value is passed as both value arguments of the item.
          PointLegendItem item = new PointLegendItem(this._legend, label, _aggregateValue, _aggregateValue, _stringFormatting);
          item._setSymbol(this.BuildLegendSymbol());
          ArrayExtensions.Push<PointLegendItem>(items, new PointLegendItem[1] { item });
        }
        // Runs for every non-empty point, including the first point of a new key, so each list
        // holds all points of its key.
        ArrayExtensions.Push<IChartPointView>(list3, new IChartPointView[1] { current });
      }
      // New items are appended after whatever __items already holds.
      ArrayExtensions.Push<LegendItemBase>(this._legend.__items, ArrayExtensions.toArray<PointLegendItem>(items));
    }

    protected override void UpdateLegend(IPlotView2 a)
    {
      // Sorting comes first so colors and shapes are handed out in sorted item order. Either of
      // the next two type checks triggers coloring, and a third triggers shapes; the adopter is
      // applied last.
      this.SortItems();
      if (LegendTypeChecker._isType(this._legend, new LegendType?((LegendType) ChartDataLoader.GetIntValue(0))))
        this.UpdateColors(a);
      if (LegendTypeChecker._isType(this._legend, new LegendType?((LegendType) ChartDataLoader.GetIntValue(21))))
        this.UpdateColors(a);
      if (LegendTypeChecker._isType(this._legend, new LegendType?((LegendType) ChartDataLoader.GetIntValue(3))))
        this.UpdateShapes();
      this.ApplyLegendAdopter(a);
    }

    private void UpdateColors(IPlotView2 a)
    {
      foreach (LegendItemBase item in this._legend.__items)
      {
        // Assumes every item in __items is a PointLegendItem; any other item type makes this cast
        // throw InvalidCastException.
        PointLegendItem current = (PointLegendItem) (object) item;
        // Only items without a value-specific color draw from the color iterator, so explicit
        // colors do not use up iterator entries.
        IColor color = this.GetValueColorProvider()._colorWithValue(current.Key);
        if (color != null)
          current._updateColor(color);
        else
          current._updateColor(this.NextColor(a));
      }
    }

    private IColor NextColor(IPlotView2 a)
    {
      return this.GetColorIterator(a).Next(ChartDataLoader.GetIntValue(1) != 0);
    }

    private void UpdateShapes()
    {
      foreach (LegendItemBase item in this._legend.__items)
      {
        PointLegendItem current = (PointLegendItem) (object) item;
        // Looks up a symbol definition by the item's key among the plot's providers, falling back
        // to the next shape from the cached iterator.
        ISymbolDefinition definitionWithValue = SymbolDefinitionResolver.defaultSymbolDefinitionGetPolicy().getSymbolDefinitionWithValue(this._definition._getPlotDefinition()._getSymbolDefinitionProviderList(), current.Key);
        if (definitionWithValue != null)
          current._shape = definitionWithValue.SymbolType;
        else
          current._shape = this.NextShape();
      }
      // Resets the shared iterator after every pass, so the next update hands out shapes from the
      // beginning again.
      this.ResetSymbols();
    }

    private string NextShape() => this.GetSymbolIterator().Next(ChartDataLoader.GetIntValue(1) != 0).SymbolType;

    private void ResetSymbols() => this.GetSymbolIterator().reset();

    private ISymbolDefinitionEnumerator GetSymbolIterator()
    {
      // The iterator is created lazily from the first provider that has at least one definition,
      // then reused on every later call. If no provider has definitions, it stays null and both
      // NextShape and ResetSymbols would throw NullReferenceException.
      if (this._legend.__symbolDefinitionIterator == null)
      {
        foreach (ISymbolDefinitionProvider definition in this._definition._getPlotDefinition()._getSymbolDefinitionProviderList())
        {
          if (definition.symbolDefinitions.Count <= 0)
            continue;
          this._legend.__symbolDefinitionIterator = new SymbolEnumerator(definition);
          break;
        }
      }
      return this._legend.__symbolDefinitionIterator;
    }
  }
}
