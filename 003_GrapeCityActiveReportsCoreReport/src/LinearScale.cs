/*
 * Implements a linear value axis scale that turns a data range into a rounded axis range with
 * major and minor tick lists. Domain normalization either widens a range whose start equals its
 * end or hands the range to the calculator to adjust. Initialize lets the calculator adjust the
 * range around the origin. OnRefresh picks the major and minor units, derives niceMin and niceMax
 * from the range, and builds both tick lists. It then stores CurrentRange from ComputeNiceMin and
 * ComputeNiceMax, which read the fields written earlier in that same refresh.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class LinearScale : AxisScaleBase, ILinearScale, IAxisScale2
  {
    /// <summary>
    /// Requested tick count; it starts from a loaded constant and OnRefresh overwrites it whenever
    /// a fixed major unit is in use.
    /// </summary>
    private double? tickNumber;
    /// <summary>
    /// Rounded range bounds written by OnRefresh; ComputeNiceMin and ComputeNiceMax fall back to
    /// them, so they only hold meaningful values after a refresh.
    /// </summary>
    private double niceMin;
    private double niceMax;
    /// <summary>
    /// Does all the range rounding, unit choice and tick generation; subclasses can change its use
    /// through the virtual wrappers below.
    /// </summary>
    protected readonly ILinearScaleCalculator calculator;

    public LinearScale(ILinearScaleCalculator a, ITickValueBuilder b)
      : base(b)
    {
      this.tickNumber = new double?(ChartDataLoader.GetDoubleValue(36));
      this.calculator = a;
    }

    public override ValueScaleType ScaleType => (ValueScaleType) ChartDataLoader.GetIntValue(1);

    public override double? _getTickNumber() => this.tickNumber;

    /// <summary>
    /// Setting the same value again does nothing; a changed value that is null or at or below a
    /// loaded lower bound throws, and a valid change marks the scale dirty.
    /// </summary>
    public override void _setTickNumber(double? a)
    {
      if (this.tickNumber != a)
      {
        if (!a.HasValue || a <= ChartDataLoader.GetDoubleValue(0))
          throw new ChartException2((ErrorCode) ChartDataLoader.GetIntValue(18), Array.Empty<object>());
        this.tickNumber = a;
        this.MarkDirty();
      }
    }

    protected override void NormalizeDomain()
    {
      base.NormalizeDomain();
      // ExpandDegenerateRange returns true only when it widened both ends itself, and only then is
      // the calculator's min/max adjustment skipped.
      if (!this.ExpandDegenerateRange())
        this.UpdateMinMax();
    }

    protected virtual bool ExpandDegenerateRange()
    {
      // When start equals end, the missing end is set to a loaded constant on the far side of the
      // single value; if the value is neither below nor above that constant, both ends move
      // outward by a loaded step instead.
      if (this.RangeStart == this.RangeEnd)
      {
        if (this.RangeStart < ChartDataLoader.GetDoubleValue(0))
        {
          this.RangeEnd = ChartDataLoader.GetDoubleValue(0);
        }
        else if (this.RangeEnd > ChartDataLoader.GetDoubleValue(0))
        {
          this.RangeStart = ChartDataLoader.GetDoubleValue(0);
        }
        else
        {
          this.RangeStart -= ChartDataLoader.GetDoubleValue(29);
          this.RangeEnd += ChartDataLoader.GetDoubleValue(29);
          return true;
        }
      }
      return false;
    }

    protected virtual void UpdateMinMax()
    {
      // Both bounds are replaced by the calculator's result; a null bound in that result throws on
      // .Value.
      IScaleRange range = this.calculator.calculateMinMax(new double?(this.RangeStart), new double?(this.RangeEnd));
      this.RangeStart = range.MinValue.Value;
      this.RangeEnd = range.MaxValue.Value;
    }

    protected override void Initialize()
    {
      // The calculator receives the range and the origin, and both bounds come back from its
      // result.
      IScaleRange range = this.calculator.adjustMinMaxByOrigin(this.RangeStart, this.RangeEnd, this._getOrigin());
      this.RangeStart = range.MinValue.Value;
      this.RangeEnd = range.MaxValue.Value;
    }

    /// <summary>
    /// CurrentRange is built from the bounds that ComputeNiceMin and ComputeNiceMax return, which
    /// may be wider than niceMin and niceMax.
    /// </summary>
    protected void UpdateValueRange() => this.CurrentRange = this.calculator.calculateValueRange(this.ComputeNiceMin(), this.ComputeNiceMax());

    protected override double ComputeNiceMin()
    {
      // The base minimum replaces niceMin only when the first domain entry is a real number and
      // the base value is lower, so the result is never above niceMin.
      double? domain = ArrayExtensions.Get<double?>(this._getDomain(), ChartDataLoader.GetIntValue(0));
      double num = base.ComputeNiceMin();
      if (domain.HasValue && !DoubleHelper.isNaN(domain) && num < this.niceMin)
        return num;
      return this.niceMin;
    }

    protected override double ComputeNiceMax()
    {
      // This mirrors ComputeNiceMin for the upper bound: the base maximum wins only when the
      // second domain entry is a real number and it exceeds niceMax.
      double? domain = ArrayExtensions.Get<double?>(this._getDomain(), ChartDataLoader.GetIntValue(1));
      double num = base.ComputeNiceMax();
      if (domain.HasValue && !DoubleHelper.isNaN(domain) && num > this.niceMax)
        return num;
      return this.niceMax;
    }

    protected override void OnRefresh()
    {
      base.OnRefresh();
      double start = this.RangeStart;
      double end = this.RangeEnd;
      double span = end - start;
      // A NaN major unit means automatic. A fixed unit that would yield more ticks than a loaded
      // limit is also treated as automatic, so a tiny unit over a wide span cannot flood the axis.
      bool autoMajorUnit = DoubleHelper.isNaN(this._getMajorUnit());
      if (!autoMajorUnit && this.CountTicks(span, this._getMajorUnit()) > ChartDataLoader.GetDoubleValue(25))
        autoMajorUnit = true;
      if (autoMajorUnit)
      {
        this._setActualMajorUnit(this.ComputeMajorUnit(span, this.tickNumber.Value));
      }
      else
      {
        // With a fixed unit, the tick count is derived from that unit; because this goes through
        // _setTickNumber, a changed count marks the scale dirty.
        this._setTickNumber(new double?(this.CountTicks(span, this._getMajorUnit())));
        this._setActualMajorUnit(this._getMajorUnit());
      }
      // A major unit equal to a loaded constant is replaced by another loaded constant before the
      // minor unit and the ticks are derived from it.
      if (this._getActualMajorUnit() == ChartDataLoader.GetDoubleValue(0))
        this._setActualMajorUnit(ChartDataLoader.GetDoubleValue(2));
      bool autoMinorUnit = DoubleHelper.isNaN(this._getMinorUnit());
      if (!autoMinorUnit && this.CountTicks(span, this._getMinorUnit()) > ChartDataLoader.GetDoubleValue(88))
        autoMinorUnit = true;
      // An automatic minor unit is the actual major unit times a loaded factor, the same factor
      // ExpandDegenerateRange uses to widen a single-value range.
      if (autoMinorUnit)
        this._setActualMinorUnit(this._getActualMajorUnit() * ChartDataLoader.GetDoubleValue(29));
      else
        this._setActualMinorUnit(this._getMinorUnit());
      // niceMin and niceMax must be set before GenerateTicks and UpdateValueRange, because both
      // read them.
      this.niceMax = this.ComputeNiceMax(end, this._getActualMajorUnit());
      this.niceMin = this.CalculateNiceMin(start, this._getActualMajorUnit());
      double tolerance = this.ComputeTolerance(span);
      List<double> majorTicks = this.GenerateTicks(new double?(this.niceMin), new double?(this.niceMax), this._getActualMajorUnit(), tolerance);
      // Major ticks are replaced only when their contents differ, while minor ticks are set on
      // every refresh.
      if (!PolygonHelper.AreListsEqual(majorTicks, this._getMajorTicks()))
        this._setMajorTicks(majorTicks);
      this._setMinorTicks(this.GenerateTicks(new double?(this.niceMin), new double?(this.niceMax), this._getActualMinorUnit(), tolerance));
      this.UpdateValueRange();
    }

    /// <summary>
    /// Tick count for a span at a given unit is the span divided by the unit, rounded up, plus a
    /// loaded constant.
    /// </summary>
    private double CountTicks(double a, double b) => Math.Ceiling(a / b) + ChartDataLoader.GetDoubleValue(1);

    protected virtual double ComputeMajorUnit(double a, double b) => this.calculator.calculateMajorUnit(a, b);

    protected virtual double CalculateNiceMin(double a, double b) => this.calculator.calculateNiceMin(a, b);

    protected virtual double ComputeNiceMax(double a, double b) => this.calculator.calculateNiceMax(a, b);

    protected virtual List<double> GenerateTicks(
      double? a,
      double? b,
      double c,
      double d)
    {
      List<double> ticks = new List<double>();
      // An empty list comes back when either bound is missing or NaN, or when either domain entry
      // is, so the calculator is only asked for ticks when real data exists.
      if (!a.HasValue || DoubleHelper.isNaN(a) || (!b.HasValue || DoubleHelper.isNaN(b)))
        return ticks;
      List<double?> domain = this._getDomain();
      double? domainMin = ArrayExtensions.Get<double?>(domain, ChartDataLoader.GetIntValue(0));
      double? domainMax = ArrayExtensions.Get<double?>(domain, ChartDataLoader.GetIntValue(1));
      if (domainMin.HasValue && domainMax.HasValue && !DoubleHelper.isNaN(domainMin) && !DoubleHelper.isNaN(domainMax))
        ticks = this.calculator.calculateTicks(a, b, c, d);
      return ticks;
    }

    /// <summary>
    /// A span that is non-positive or NaN gives a loaded constant, and a larger span is capped at
    /// another. The exponent is then the span's base-10 order of magnitude lowered by a loaded
    /// amount, and the result is never below a loaded floor.
    /// </summary>
    private double ComputeTolerance(double a)
    {
      if (a <= ChartDataLoader.GetDoubleValue(0) || DoubleHelper.isNaN(a))
        return ChartDataLoader.GetDoubleValue(0);
      if (a >= ChartDataLoader.GetDoubleValue(1))
        a = ChartDataLoader.GetDoubleValue(1);
      double num = Math.Floor(Math.Log(a) / Math.Log(10.0)) - ChartDataLoader.GetDoubleValue(1);
      return MathHelper.max(Math.Pow((double) ChartDataLoader.GetIntValue(6), num), ChartDataLoader.GetDoubleValue(75));
    }
  }
}
