/*
 * Implements a logarithmic value axis scale whose range adjustment, nice bounds and tick
 * generation all go through the calculator, using the configured base. OnRefresh computes niceMin
 * and niceMax, repairs them into a usable order, builds the tick lists and stores CurrentRange.
 * value then maps a data value to a position between ComputeStart and ComputeEnd by its
 * logarithm's share of that range. A base equal to a loaded constant is rejected at construction.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class LogScale : AxisScaleBase, ILogScale, IAxisScale2
  {
    private double? tickNumber;
    private double niceMin;
    private double niceMax;
    /// <summary>
    /// Logarithm base, fixed at construction. OnRefresh recomputes nice bounds only when the base
    /// exceeds a loaded threshold, and value chooses its mapping direction by comparing the base
    /// with a loaded constant.
    /// </summary>
    protected readonly double logBase;
    protected readonly ILogScaleCalculator calculator;

    public LogScale(double a, ILogScaleCalculator b, ITickValueBuilder c)
      : base(c)
    {
      this.tickNumber = new double?(ChartDataLoader.GetDoubleValue(36));
      if (a == ChartDataLoader.GetDoubleValue(1))
        throw new ChartFormatException((ErrorCode) ChartDataLoader.GetIntValue(27), new object[] { a });
      this.logBase = a;
      this.calculator = b;
    }

    public override ValueScaleType ScaleType => (ValueScaleType) ChartDataLoader.GetIntValue(3);

    public override double? _getTickNumber() => this.tickNumber;

    /// <summary>
    /// Unlike the linear scale, null is accepted and reset to the default count instead of
    /// throwing; any change marks the scale dirty.
    /// </summary>
    public override void _setTickNumber(double? a)
    {
      if (this.tickNumber != a)
      {
        this.tickNumber = a;
        if (!this.tickNumber.HasValue)
          this.tickNumber = new double?(ChartDataLoader.GetDoubleValue(36));
        this.MarkDirty();
      }
    }

    protected override double ComputeNiceMin()
    {
      double? domain = ArrayExtensions.Get<double?>(this._getDomain(), ChartDataLoader.GetIntValue(0));
      double num = base.ComputeNiceMin();
      // The base minimum replaces niceMin only when the first domain entry is real, the base value
      // is lower, and it is above a loaded lower bound.
      if (domain.HasValue && !DoubleHelper.isNaN(domain) && num < this.niceMin && num > ChartDataLoader.GetDoubleValue(0))
        return num;
      return this.niceMin;
    }

    protected override double ComputeNiceMax()
    {
      double? domain = ArrayExtensions.Get<double?>(this._getDomain(), ChartDataLoader.GetIntValue(1));
      double num = base.ComputeNiceMax();
      if (domain.HasValue && !DoubleHelper.isNaN(domain) && num > this.niceMax)
        return num;
      return this.niceMax;
    }

    public override double? value(double? a)
    {
      // Values that are missing, NaN, or at or below a loaded bound map to no position.
      if (!a.HasValue || DoubleHelper.isNaN(a))
        return new double?();
      if (a <= ChartDataLoader.GetDoubleValue(0))
        return new double?();
      // CurrentRange is read only after _refresh; in this class it is assigned only by
      // UpdateValueRange at the end of OnRefresh.
      this._refresh();
      double num1 = a.Value;
      double num3 = this.ComputeStart();
      double num4 = this.ComputeEnd();
      IScaleRange range = this.CurrentRange;
      double num5 = range.MaxValue.Value;
      double num6 = range.MinValue.Value;
      // For a base above the constant, the position is log(v/min)/log(max/min) of the way from
      // start to end. For example, with min 1, max 100, start 0 and end 200, v = 10 gives log 10 /
      // log 100 = 0.5, so the position is 100. Equal min and max give null.
      double num7 = Math.Log(num5 / num6);
      if (this.logBase > ChartDataLoader.GetDoubleValue(1))
      {
        if (num7 != ChartDataLoader.GetDoubleValue(0))
          return new double?(Math.Log(num1 / num6) / num7 * (num4 - num3) + num3);
        return new double?();
      }
      // A base below the constant measures from the maximum instead, using
      // log(v/max)/log(min/max), so v = max lands at start; a base equal to the constant yields
      // null.
      if (this.logBase >= ChartDataLoader.GetDoubleValue(1))
        return new double?();
      double num9 = Math.Log(num6 / num5);
      if (num9 == ChartDataLoader.GetDoubleValue(0))
        return new double?();
      return new double?(Math.Log(num1 / num5) / num9 * (num4 - num3) + num3);
    }

    protected override void NormalizeDomain()
    {
      base.NormalizeDomain();
      this.UpdateMinMax();
    }

    protected virtual void UpdateMinMax()
    {
      IScaleRange range = this.calculator.calculateMinMax(new double?(this.RangeStart), new double?(this.RangeEnd));
      this.RangeStart = range.MinValue.Value;
      this.RangeEnd = range.MaxValue.Value;
    }

    protected override void Initialize()
    {
      IScaleRange range = this.calculator.adjustMinMaxByOrigin(this.RangeStart, this.RangeEnd, this._getOrigin());
      this.RangeStart = range.MinValue.Value;
      this.RangeEnd = range.MaxValue.Value;
    }

    protected void UpdateValueRange() => this.CurrentRange = this.calculator.calculateValueRange(this.ComputeNiceMin(), this.ComputeNiceMax());

    protected override void OnRefresh()
    {
      base.OnRefresh();
      // Nice bounds are recomputed only for a base above a loaded threshold; otherwise the values
      // from the previous refresh stay in place.
      if (this.logBase > ChartDataLoader.GetDoubleValue(0))
      {
        this.niceMax = this.ComputeNiceMax(this.RangeEnd);
        this.niceMin = this.CalculateNiceMin(this.RangeStart);
        // A low or NaN minimum becomes a loaded default, a NaN maximum falls back to the range
        // end, and a maximum below the minimum is moved above it by a loaded step.
        if (this.niceMin <= ChartDataLoader.GetDoubleValue(0) || DoubleHelper.isNaN(this.niceMin))
          this.niceMin = ChartDataLoader.GetDoubleValue(1);
        if (DoubleHelper.isNaN(this.niceMax))
          this.niceMax = this.RangeEnd;
        if (this.niceMax < this.niceMin)
          this.niceMax = this.niceMin + ChartDataLoader.GetDoubleValue(1);
      }
      // Major and minor units go straight to the calculator with the base; unlike the linear
      // scale, there is no automatic unit choice or tick-count limit here.
      List<double> majorTicks = this.GenerateMajorTicks(this.niceMin, this.niceMax, this._getMajorUnit());
      if (!PolygonHelper.AreListsEqual(majorTicks, this._getMajorTicks()))
        this._setMajorTicks(majorTicks);
      List<double> minorTicks = this.GenerateMinorTicks(this.niceMin, this.niceMax, this._getMinorUnit());
      this._setMinorTicks(minorTicks);
      // CurrentRange is set last because it reads the niceMin and niceMax written above.
      this.UpdateValueRange();
    }

    /// <summary>
    /// The calculator returns nullable values, and .Value throws if one comes back empty.
    /// </summary>
    protected virtual double CalculateNiceMin(double a) => this.calculator.calculateNiceMin(a, this.logBase).Value;

    protected virtual double ComputeNiceMax(double a) => this.calculator.calculateNiceMax(a, this.logBase).Value;

    private List<double> GenerateMajorTicks(double a, double b, double c) => this.calculator.generateMajorTicks(a, b, this.logBase, c);

    private List<double> GenerateMinorTicks(double a, double b, double c) => this.calculator.generateMinorTicks(a, b, this.logBase, c);
  }
}
