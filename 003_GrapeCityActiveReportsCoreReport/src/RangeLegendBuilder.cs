/*
 * Sorts a plot's points into numeric range legend items by the aggregate value of a bound field.
 * InitializeLegend makes two passes over the points. The first pass finds the minimum and maximum
 * of the non-null, non-NaN values; BuildRanges then makes the items. The second pass files each
 * point under the first range holding it, in _dataPointKeysMap. Ranges come from the legend
 * option's explicit ranges when present. Otherwise they come from the bin field's steps when the
 * binding is an IBinFieldDefinition, and otherwise from linear-scale ticks. UpdateLegend sets
 * sizes, sorts and colors the items according to legend type checks, then applies the legend
 * adopter.
 */
using GrapeCity.DataVisualization.Options;
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class RangeLegendBuilder : LegendBuilderBase<ChartLegendContainer, DataFieldBinding>
  {
    public RangeLegendBuilder(ChartLegendContainer legend, DataFieldBinding binding) : base(legend, binding)
    {
    }

    private double? ReadAggregate(IChartPointView point, DataFieldBinding binding)
    {
      return (double?) point._getAggregateValue(binding._getFieldDefinition()._dataField, new Aggregate?(binding._aggregate));
    }

    protected override void InitializeLegend(IPlotView2 plotView)
    {
      List<IPluginConfig> plugins = plotView._getDefinition()._plotAreaOption.plugins;
      PluginCollection c = plotView._getDefinition()._pluginCollection;
      List<IChartPointView> points = LegendPolicyBuilders._defaultBuildInLegendDataPointsPolicyBuilders()._dataPointsPolicy(this._legend, plugins, c)._getPointViews(plotView, this._legend);
      double? minValue = new double?();
      double? maxValue = new double?();
      foreach (IChartPointView point in points)
      {
        // Points whose aggregate is null or NaN are skipped in both passes, so they never affect
        // the bounds and are never filed under a range.
        double? value = this.ReadAggregate(point, this._definition);
        if (!value.HasValue || DoubleHelper.isNaN(value))
          continue;
        // The first valid value sets both bounds. For example, the values 5, NaN, 2, 9 give min 2
        // and max 9.
        if (!maxValue.HasValue || DoubleHelper.isNaN(maxValue) || maxValue.Value < value.Value)
          maxValue = value;
        if (!minValue.HasValue || DoubleHelper.isNaN(minValue) || minValue.Value > value.Value)
          minValue = value;
      }
      List<RangeLegendItem> ranges = this.BuildRanges(minValue, maxValue);
      foreach (IChartPointView point in points)
      {
        double? value = this.ReadAggregate(point, this._definition);
        if (!value.HasValue || DoubleHelper.isNaN(value))
          continue;
        for (int index = 0; index < ranges.Count; ++index)
        {
          RangeLegendItem range = ArrayExtensions.Get<RangeLegendItem>(ranges, index);
          // Ranges are half-open [start, end), except the last, which is closed, so the maximum
          // lands in the last range. With [0,10) and [10,20], the value 10 goes to the second
          // range and 20 does too. A point outside every range is not recorded.
          if (!(range.start <= value.Value))
            continue;
          bool inRange = index == ranges.Count - 1 ? value.Value <= range.end : value.Value < range.end;
          if (!inRange)
            continue;
          AggregateValue key = range._dataPointKey();
          List<IChartPointView> keyPoints = this._legend._dataPointKeysMap._get(key);
          if (keyPoints == null)
          {
            keyPoints = new List<IChartPointView>();
            this._legend._dataPointKeysMap._set(key, keyPoints);
          }
          ArrayExtensions.Push<IChartPointView>(keyPoints, new IChartPointView[1] { point });
          break;
        }
      }
      // Every range becomes an item, even one that no point falls into.
      ArrayExtensions.Push<LegendItemBase>(this._legend.__items, ArrayExtensions.toArray<RangeLegendItem>(ranges));
    }

    protected override void UpdateLegend(IPlotView2 plotView)
    {
      // Sizes are set before SortItems, so the values 1..n follow build order, while colors are
      // assigned after sorting.
      if (LegendTypeChecker._isType(this._legend, new LegendType?((LegendType) ChartDataLoader.GetIntValue(1))))
        this.UpdateSizes();
      this.SortItems();
      if (LegendTypeChecker._isType(this._legend, new LegendType?((LegendType) ChartDataLoader.GetIntValue(0))))
        this.UpdateColors(plotView);
      this.ApplyLegendAdopter(plotView);
    }

    private List<RangeLegendItem> BuildRanges(double? minValue, double? maxValue)
    {
      LegendOption3 option = this._legend._getOption();
      // With no valid values there are no ranges and therefore no items.
      if (!minValue.HasValue || !maxValue.HasValue)
        return new List<RangeLegendItem>();
      double num1 = EnumHelpers._toNonNullNumber(minValue, 0.0);
      double num2 = EnumHelpers._toNonNullNumber(maxValue, 0.0);
      if (option != null && option.ranges != null && option.ranges.Count > 0)
        return this.BuildRangesFromOptions(num1, num2, option.ranges);
      return this._definition is IBinFieldDefinition ? this.BuildRangesFromSteps(num1, num2, (this._definition as IBinFieldDefinition)._getBinFieldDefinition().binDataField().toSteps(num1, num2)) : this.BuildRangesFromTicks(num1, num2);
    }

    private List<RangeLegendItem> BuildRangesFromOptions(
      double from,
      double to,
      List<IRangeOption> labelStatements)
    {
      List<RangeLegendItem> items = new List<RangeLegendItem>();
      // Orders the options by ascending `to`, with options that have no `to` placed after those
      // that have one.
      List<IRangeOption> list = ArrayExtensions.Sort<IRangeOption>(ArrayExtensions.concat<IRangeOption>(new List<IRangeOption>(), labelStatements), (Comparison<IRangeOption>) ((a, b) =>
      {
        if (!a.to.HasValue)
          return 1;
        if (!b.to.HasValue)
          return -1;
        if (a.to.Value > b.to.Value)
          return 1;
        if (a.to.Value < b.to.Value)
          return -1;
        return 0;
      }));
      // from1 is the running start of the next range, and num1 is the 1-based item index. For
      // example, with data 0..100 and options Low(to 30), Mid(to 60) and an open-ended High, this
      // gives [0,30] Low, [30,60] Mid and [60,100] High. Without High, an untitled [60,100] is
      // added after the loop.
      double from1 = from;
      double num1 = 0.0;
      foreach (IRangeOption current in list)
      {
        if (current.to.HasValue)
        {
          // Skips bounded options ending at or below the data minimum, and all bounded options
          // once the running start has passed the maximum. A `to` above the maximum still makes an
          // item that reaches that `to`.
          if (current.to.Value <= from || from1 > to)
            continue;
          items.Add(this.CreateItem(current.title, from1, current.to.Value, num1 = num1 + 1.0));
          from1 = current.to.Value;
        }
        else
        {
          // An open-ended option is dropped when the ranges already reach the maximum and at least
          // one item exists.
          if (from1 >= to && items.Count != 0)
            break;
          items.Add(this.CreateItem(current.title, from1, to, num1 = num1 + 1.0));
          from1 = to;
        }
      }
      if (from1 < to)
        items.Add(this.CreateItem((string) null, from1, to, num1 = num1 + 1.0));
      return items;
    }

    private List<RangeLegendItem> BuildRangesFromSteps(double from, double to, List<double> steps)
    {
      List<RangeLegendItem> items = new List<RangeLegendItem>();
      double num2 = 0.0;
      // Starts at the smaller of the data minimum and the first step. For example, from 3, steps
      // [0,10,20] and to 25 give [0,10], [10,20] and then the remainder [20,25].
      double from1 = MathHelper.smaller(from, ArrayExtensions.Get<double>(steps, 0));
      foreach (double current in steps)
      {
        if (current > from1)
        {
          items.Add(this.CreateItem((string) null, from1, current, num2 += 1.0));
          from1 = current;
        }
      }
      if (from1 < to)
        items.Add(this.CreateItem((string) null, from1, to, num2 += 1.0));
      return items;
    }

    private List<RangeLegendItem> BuildRangesFromTicks(double from, double to)
    {
      List<RangeLegendItem> items = new List<RangeLegendItem>();
      // Each pair of adjacent ticks forms a range; a single tick gives one zero-width item at that
      // tick.
      List<double> ticks = new LinearScale2(from, to, ChartDataLoader.GetDoubleValue(40))._ticks();
      if (ticks.Count <= 0)
        return items;
      double num2 = 0.0;
      double num1 = ArrayExtensions.Get<double>(ticks, 0);
      if (ticks.Count <= 1)
      {
        items.Add(this.CreateItem((string) null, num1, num1, num2 += 1.0));
        return items;
      }
      for (int index = 1; index < ticks.Count; ++index)
      {
        double tick = ArrayExtensions.Get<double>(ticks, index);
        items.Add(this.CreateItem((string) null, num1, tick, num2 += 1.0));
        num1 = tick;
      }
      return items;
    }

    private RangeLegendItem CreateItem(string label, double from, double to, double index)
    {
      IFormatter _stringFormatting = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, this._definition._pluginCollection);
      if (label == null)
      {
        // Without a title, the label is the formatted start, a separator text from TextResources,
        // and the formatted end; option titles are kept as given.
        if (_stringFormatting != null)
          label = _stringFormatting.format(this._definition._getFieldDefinition()._format, (AggregateValue) from, null) + TextResources.DecodeText("\x000D81E\x000EDCAC\x000F8ADB\x00031D6E", 60358) + _stringFormatting.format(this._definition._getFieldDefinition()._format, (AggregateValue) to, null);
        else
          label = ValueFormatter2.toString(from) + TextResources.DecodeText("\x000D81E\x000EDCAC\x000F8ADB\x00031D6E", 60358) + ValueFormatter2.toString(to);
      }
      RangeLegendItem item = new RangeLegendItem(this._legend, label, from, to, index, _stringFormatting);
      item._setSymbol(this.BuildLegendSymbol());
      return item;
    }

    private void UpdateSizes()
    {
      List<LegendItemBase> items = this._legend.__items;
      // Assigns sizes 1..n in the current list order.
      for (int index = 0; index < items.Count; ++index)
        ArrayExtensions.Get<LegendItemBase>(items, index).Size = new double?((double) index + 1.0);
    }

    private void UpdateColors(IPlotView2 plotView)
    {
      foreach (LegendItemBase item in this._legend.__items)
        item._updateColor(this.NextColor(plotView));
    }

    private IColor NextColor(IPlotView2 a)
    {
      return this.GetColorIterator(a).Next(ChartDataLoader.GetIntValue(1) != 0);
    }
  }
}
