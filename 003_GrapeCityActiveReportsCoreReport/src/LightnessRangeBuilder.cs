/*
 * Sets a lightness legend's value range. InitializeLegend gathers the chart points chosen by the
 * default legend data point policy and finds the smallest and largest aggregated values. It widens
 * them to multiples of a rounded step and stores the result as the legend's minimum and maximum.
 */
using VELROVEX.ActiveReports.Core.Data.ExpressionInfo;
using VELROVEX.ActiveReports.Core.Rendering.ChartEngineInfo;
using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Rdl.Extension;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using GrapeCity.ExtensionMethod;
using GrapeCity.Node;
using DataSourceHelper = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.LegendPolicyBuilders;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class LightnessRangeBuilder : DataModelUpdater<LightnessLegendDataModel, INumericFieldDefinition>
  {
    public LightnessRangeBuilder(LightnessLegendDataModel legend, INumericFieldDefinition legendDefinition) : base(legend, legendDefinition)
    {
    }

    protected override void InitializeLegend(IPlotView2 plotView)
    {
      List<IPluginConfig> plugins = plotView._getDefinition()._plotAreaOption.plugins;
      PluginCollection pluginCollection = plotView._getDefinition()._pluginCollection;
      List<IChartPointView> dataPoints = DataSourceHelper._defaultBuildInLegendDataPointsPolicyBuilders()._dataPointsPolicy(this._legend, plugins, pluginCollection)._getPointViews(plotView, this._legend);
      // The bounds start inverted so that the first valid value sets both ends.
      double num1 = double.MaxValue;
      double num2 = double.MinValue;
      foreach (IChartPointView pointView in dataPoints)
      {
        double? nullable1 = (double?) pointView._getAggregateValue(this._definition._getFieldDefinition()._dataField, new Aggregate?(this._definition._aggregate));
        if (nullable1.HasValue)
        {
          if (!double.IsNaN(nullable1.Value))
          {
            if (nullable1.Value < num1)
              num1 = nullable1.Value;
            if (nullable1.Value > num2)
              num2 = nullable1.Value;
          }
        }
      }
      // The step uses the number of points as its count, including points whose value was null or
      // NaN.
      List<double> rangeValues = this.ComputeRange(num1, num2, (double) dataPoints.Count);
      this._legend._minimum = new double?(ArrayExtensions.Get<double>(rangeValues, 0));
      this._legend._maximum = new double?(ArrayExtensions.Get<double>(rangeValues, 1));
    }

    private List<double> ComputeRange(double min, double max, double count)
    {
      double num1 = this.ComputeStep(min, max, count);
      double num2 = Math.Ceiling(max / num1) * num1;
      double num3 = Math.Floor(min / num1) * num1;
      // With min 3, max 47 and 4 points, the step is 10 and the range is 0 to 50. When both ends
      // round to the same value they are pushed one step apart on each side: min and max both 5
      // with 3 points give step 5, so the range is 0 to 10 rather than a zero span.
      return num3 != num2 ? new List<double>()
      {
        num3,
        num2
      } : new List<double>()
      {
        num3 - num1,
        num2 + num1
      };
    }

    private double ComputeStep(double min, double max, double count)
    {
      // A zero span falls back to the size of max, or to 1 when max is also zero.
      double num1 = (max - min) / count;
      if (num1 == 0.0)
        num1 = max != 0.0 ? Math.Abs(max) : 1.0;
      // x is the power of ten at or below the raw step, and the ratio of about 1 to 10 picks a
      // final step of 1, 2, 5 or 10 times x. The cut points are the square roots of 2, 10 and 50;
      // for example, a raw step of 11 gives x 10, ratio 1.1 and step 10.
      double x = Math.Pow(10.0, Math.Floor(Math.Log(num1) / MathHelper.LN10));
      double num2 = num1 / x;
      if (num2 >= Math.Sqrt(50.0))
        x *= 10.0;
      else if (num2 >= Math.Sqrt(10.0))
        x *= 5.0;
      else if (num2 >= Math.Sqrt(2.0))
        x *= 2.0;
      return x;
    }

    protected override void UpdateLegend(IPlotView2 plotView) => this.ApplyLegendAdopter(plotView);
  }
}
