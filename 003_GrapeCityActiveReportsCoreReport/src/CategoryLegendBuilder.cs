using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class CategoryLegendBuilder : LegendBuilderBase<SymbolDefinitionHolder, DataFieldBinding>
  {
    public CategoryLegendBuilder(SymbolDefinitionHolder legend, DataFieldBinding binding) : base(legend, binding)
    {
    }

    protected AggregateValue ReadPointAggregate(IChartPointView a, DataFieldBinding b)
    {
      return a._getAggregateValue(b._getFieldDefinition()._dataField, new Aggregate?(b._aggregate));
    }

    protected override void InitializeLegend(IPlotView2 a)
    {
      List<IPluginConfig> list1 = a._getDefinition()._plotAreaOption.plugins;
      PluginCollection c = a._getDefinition()._pluginCollection;
      List<IChartPointView> list2 = LegendPolicyBuilders._defaultBuildInLegendDataPointsPolicyBuilders()._dataPointsPolicy(this.ljj, list1, c)._getPointViews(a, this.ljj);
      IFormatter _stringFormatting = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, a._getDefinition()._pluginCollection);
      List<PointLegendItem> items = new List<PointLegendItem>();
      foreach (IChartPointView current in list2)
      {
        if (current._isEmptyModel())
          continue;
        AggregateValue _aggregateValue = this.ReadPointAggregate(current, this.ljk);
        List<IChartPointView> list3 = this.ljj._dataPointKeysMap._get(_aggregateValue);
        if (list3 == null)
        {
          list3 = new List<IChartPointView>();
          this.ljj._dataPointKeysMap._set(_aggregateValue, list3);
          string label = _stringFormatting != null ? _stringFormatting.format(this.ljk._getFieldDefinition()._format, _aggregateValue, null) : _aggregateValue.toString();
          PointLegendItem item = new PointLegendItem(this.ljj, label, _aggregateValue, _aggregateValue, _stringFormatting);
          item._setSymbol(this.ljl());
          ArrayExtensions.Push<PointLegendItem>(items, new PointLegendItem[1] { item });
        }
        ArrayExtensions.Push<IChartPointView>(list3, new IChartPointView[1] { current });
      }
      ArrayExtensions.Push<LegendItemBase>(this.ljj.__items, ArrayExtensions.toArray<PointLegendItem>(items));
    }

    protected override void UpdateLegend(IPlotView2 a)
    {
      this.ljh();
      if (LegendTypeChecker._isType(this.ljj, new LegendType?((LegendType) ChartDataLoader.GetIntValue(0))))
        this.UpdateColors(a);
      if (LegendTypeChecker._isType(this.ljj, new LegendType?((LegendType) ChartDataLoader.GetIntValue(21))))
        this.UpdateColors(a);
      if (LegendTypeChecker._isType(this.ljj, new LegendType?((LegendType) ChartDataLoader.GetIntValue(3))))
        this.UpdateShapes();
      this.ljm(a);
    }

    private void UpdateColors(IPlotView2 a)
    {
      foreach (LegendItemBase item in this.ljj.__items)
      {
        PointLegendItem current = (PointLegendItem) (object) item;
        IColor color = this.ljo()._colorWithValue(current.Key);
        if (color != null)
          current._updateColor(color);
        else
          current._updateColor(this.NextColor(a));
      }
    }

    private IColor NextColor(IPlotView2 a)
    {
      return this.ljn(a)._next(ChartDataLoader.GetIntValue(1) != 0);
    }

    private void UpdateShapes()
    {
      foreach (LegendItemBase item in this.ljj.__items)
      {
        PointLegendItem current = (PointLegendItem) (object) item;
        ISymbolDefinition definitionWithValue = SymbolDefinitionResolver.defaultSymbolDefinitionGetPolicy().getSymbolDefinitionWithValue(this.ljk._getPlotDefinition()._getSymbolDefinitionProviderList(), current.Key);
        if (definitionWithValue != null)
          current._shape = definitionWithValue.SymbolType;
        else
          current._shape = this.NextShape();
      }
      this.ResetSymbols();
    }

    private string NextShape() => this.GetSymbolIterator().Next(ChartDataLoader.GetIntValue(1) != 0).SymbolType;

    private void ResetSymbols() => this.GetSymbolIterator().reset();

    private ISymbolDefinitionEnumerator GetSymbolIterator()
    {
      if (this.ljj.__symbolDefinitionIterator == null)
      {
        foreach (ISymbolDefinitionProvider definition in this.ljk._getPlotDefinition()._getSymbolDefinitionProviderList())
        {
          if (definition.symbolDefinitions.Count <= 0)
            continue;
          this.ljj.__symbolDefinitionIterator = new SymbolEnumerator(definition);
          break;
        }
      }
      return this.ljj.__symbolDefinitionIterator;
    }
  }
}
