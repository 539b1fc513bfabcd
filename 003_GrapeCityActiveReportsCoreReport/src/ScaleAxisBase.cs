/*
 * Base for axis scales that holds the inputs a derived scale works from (domain, range, origin,
 * reversal, major and minor units) and recomputes lazily. Each input setter marks the scale dirty.
 * Every computed getter, such as ticks, max or start, calls _refresh first, which runs the
 * subclass's OnRefresh once per batch of changes. Tick lists and actual units have setters that
 * leave the dirty flag alone. Major tick models are built from the ticks on demand and cached
 * until new major ticks are set.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System;

  using System.Collections.Generic;
  using GrapeCity.ActiveReports.Core.ReportItems.Chart;

  using GrapeCity.DataVisualization.Chart;

  using GrapeCity.DataVisualization.Core.Utilities;

  using GrapeCity.DataVisualization.Core.Base;

  using GrapeCity.DataVisualization.Options;

  internal abstract class ScaleAxisBase : IAxisScale2
  {
    /// <summary>
    /// When this is null, _majorTickValueModels builds nothing and returns the existing list.
    /// </summary>
    private readonly ITickValueBuilder tickValueBuilder;

    private List<double?> domain;

    private List<double> range;

    private double origin;

    private bool reversed;

    private double majorUnit;

    private double minorUnit;

    /// <summary>
    /// MarkDirty sets this on every input change, and _refresh clears it before calling OnRefresh.
    /// </summary>
    private bool dirty;

    private List<double> majorTicks;

    private List<double> minorTicks;

    private double actualMajorUnit;

    private double actualMinorUnit;

    /// <summary>
    /// Cache of tick models built from majorTicks. _setMajorTicks replaces it with an empty list so
    /// that the next _majorTickValueModels call rebuilds it.
    /// </summary>
    protected List<ITickValue> majorTickModels;

    public abstract ValueScaleType ScaleType { get; }

    protected abstract double ComputeMax();

    protected abstract double ComputeMin();

    protected abstract double ComputeNiceMax();

    protected abstract double ComputeNiceMin();

    protected abstract double ComputeStart();

    protected abstract double ComputeEnd();

    protected abstract void OnRefresh();

    public abstract double? value(double? input);

    public abstract double? _getTickNumber();

    public abstract void _setTickNumber(double? tickNumber);

    public abstract IScaleRange _valueRange();

    public ScaleAxisBase(ITickValueBuilder builder)
    {
      domain = new List<double?>();
      tickValueBuilder = builder;
      minorUnit = ChartDataLoader.GetDoubleValue(2);
      majorTickModels = new List<ITickValue>();
      majorTicks = new List<double>();
      range = new List<double>();
      actualMinorUnit = ChartDataLoader.GetDoubleValue(2);
      origin = ChartDataLoader.GetDoubleValue(2);
      dirty = ChartDataLoader.GetIntValue(1) != 0;
      actualMajorUnit = ChartDataLoader.GetDoubleValue(2);
      minorTicks = new List<double>();
      reversed = ChartDataLoader.GetIntValue(0) != 0;
      majorUnit = ChartDataLoader.GetDoubleValue(2);
    }

    /// <summary>
    /// Refreshes first so the major ticks reflect the latest inputs. The list returned is the
    /// stored field itself.
    /// </summary>
    public virtual List<double> ticks()
    {
      _refresh();
      return _getMajorTicks();
    }

    public double max()
    {
      _refresh();
      return ComputeMax();
    }

    public double min()
    {
      _refresh();
      return ComputeMin();
    }

    public double niceMax()
    {
      _refresh();
      return ComputeNiceMax();
    }

    public double niceMin()
    {
      _refresh();
      return ComputeNiceMin();
    }

    public double start()
    {
      _refresh();
      return ComputeStart();
    }

    public double end()
    {
      _refresh();
      return ComputeEnd();
    }

    /// <summary>
    /// Returns the stored list itself, so editing it changes the domain without marking the scale
    /// dirty.
    /// </summary>
    public List<double?> _getDomain()
    {
      return domain;
    }

    /// <summary>
    /// Normalizes the input into a pair where it can. When the count matches the first check, one
    /// element is repeated. When either of the two leading entries is null, the other one is
    /// repeated. Otherwise a slice of the whole input is kept. Counts that pass neither of the
    /// first two checks return without marking dirty.
    /// </summary>
    public void _setDomain(List<double?> values)
    {
      if (values.Count == ChartDataLoader.GetIntValue(1))
      {
        // OnDomainChanged only marks the scale dirty, so calling it before the assignment has the
        // same effect as calling it after.
        OnDomainChanged();
        domain = new List<double?>()
        {
          ArrayExtensions.Get<double?>(values, ChartDataLoader.GetIntValue(0)), ArrayExtensions.Get<double?>(values, ChartDataLoader.GetIntValue(0))
        };
        return;
      }

      if (values.Count <= ChartDataLoader.GetIntValue(1))
      {
        return;
      }

      var first = ArrayExtensions.Get<double?>(values, ChartDataLoader.GetIntValue(0));
      if (!first.HasValue)
      {
        domain = new List<double?>()
        {
          ArrayExtensions.Get<double?>(values, ChartDataLoader.GetIntValue(1)), ArrayExtensions.Get<double?>(values, ChartDataLoader.GetIntValue(1))
        };
        OnDomainChanged();
        return;
      }

      // The same variable now holds the other leading entry for the mirror check.
      first = ArrayExtensions.Get<double?>(values, ChartDataLoader.GetIntValue(1));
      if (!first.HasValue)
      {
        domain = new List<double?>()
        {
          ArrayExtensions.Get<double?>(values, ChartDataLoader.GetIntValue(0)), ArrayExtensions.Get<double?>(values, ChartDataLoader.GetIntValue(0))
        };
        OnDomainChanged();
        return;
      }

      domain = ArrayExtensions.slice<double?>(values);
      OnDomainChanged();
    }

    public List<double> _getRange()
    {
      return ArrayExtensions.slice<double>(range);
    }

    /// <summary>
    /// Stores a slice of the input and marks the scale dirty. _internalSetRange instead keeps the
    /// caller's list itself and leaves the dirty flag untouched.
    /// </summary>
    public void _setRange(List<double> values)
    {
      range = ArrayExtensions.slice<double>(values);
      OnRangeChanged();
    }

    public virtual void _internalSetRange(List<double> values)
    {
      range = values;
    }

    public double _getOrigin()
    {
      return origin;
    }

    public void _setOrigin(double value)
    {
      origin = value;
      OnOriginChanged();
    }

    public bool _getReversed()
    {
      return reversed;
    }

    public void _setReversed(bool value)
    {
      reversed = value;
      OnReversedChanged();
    }

    public double _getMajorUnit()
    {
      return majorUnit;
    }

    /// <summary>
    /// Nothing happens when the value equals the current unit. A null resets the unit to the loader
    /// default and marks the scale dirty. A value that fails the type check is ignored. A NaN skips
    /// the limit test and is stored as is.
    /// </summary>
    public void _setMajorUnit(double? value)
    {
      if (!(majorUnit == value.GetValueOrDefault() && value.HasValue))
      {
        if (!value.HasValue)
        {
          majorUnit = ChartDataLoader.GetDoubleValue(2);
          OnMajorUnitChanged();
          return;
        }

        if (DoubleHelper.TypeOf(value) != TextResources.DecodeText("", 58424))
        {
          return;
        }

        if (!DoubleHelper.isNaN(value))
        {
          double? unit = value;
          double limit = ChartDataLoader.GetDoubleValue(0);
          // Depending on how the unit compares with the loader limit, a ChartFormatException
          // carrying the value is thrown before anything is stored.
          if ((unit.GetValueOrDefault() <= limit ? 0 : 1) == ChartDataLoader.GetIntValue(0) && unit.HasValue)
          {
            var arguments = new object[ChartDataLoader.GetIntValue(1)];
            arguments[ChartDataLoader.GetIntValue(0)] = value;
            throw new ChartFormatException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(18), arguments);
          }
        }

        majorUnit = value.Value;
        OnMajorUnitChanged();
      }
    }

    public double _getMinorUnit()
    {
      return minorUnit;
    }

    public void _setMinorUnit(double value)
    {
      // Only a real change marks the scale dirty, so setting the same minor unit again triggers no
      // refresh.
      if (minorUnit != value)
      {
        minorUnit = value;
        OnMinorUnitChanged();
      }
    }

    protected void OnDomainChanged()
    {
      MarkDirty();
    }

    protected void OnRangeChanged()
    {
      MarkDirty();
    }

    protected void OnOriginChanged()
    {
      MarkDirty();
    }

    protected void OnReversedChanged()
    {
      MarkDirty();
    }

    protected void OnMajorUnitChanged()
    {
      MarkDirty();
    }

    protected void OnMinorUnitChanged()
    {
      MarkDirty();
    }

    public double _getActualMajorUnit()
    {
      return actualMajorUnit;
    }

    /// <summary>
    /// Unlike the input setters, this does not mark the scale dirty, so writing it during OnRefresh
    /// schedules no further refresh.
    /// </summary>
    public void _setActualMajorUnit(double value)
    {
      actualMajorUnit = value;
    }

    public double _getActualMinorUnit()
    {
      return actualMinorUnit;
    }

    public void _setActualMinorUnit(double value)
    {
      actualMinorUnit = value;
    }

    public List<ITickValue> _majorTickValueModels()
    {
      // build all ticks
      if (tickValueBuilder != null)
      {
        if (majorTicks.Count < ChartDataLoader.GetIntValue(0))
        {
          return majorTickModels;
        }

        // Models that are already built are returned from the cache; they are rebuilt only after
        // _setMajorTicks empties the list.
        if (majorTickModels.Count > ChartDataLoader.GetIntValue(0))
        {
          return majorTickModels;
        }

        // ticks() refreshes first, so the models come from up-to-date major ticks. A tick for
        // which the builder returns null gets no model.
        var enumerator = ticks().GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            double tick = enumerator.Current;
            var tickValue = tickValueBuilder._buildTickValue(tick);
            if (tickValue != null)
            {
              var items = new ITickValue[ChartDataLoader.GetIntValue(1)];
              items[ChartDataLoader.GetIntValue(0)] = tickValue;
              ArrayExtensions.Push<ITickValue>(majorTickModels, items);
            }
          }
        }
        finally
        {
          enumerator.Dispose();
        }

        // Conditional formatting is applied once per rebuild, and only when at least one model was
        // built.
        if (majorTickModels.Count > ChartDataLoader.GetIntValue(0))
        {
          tickValueBuilder.applyConditionalFormat();
        }
      }

      return majorTickModels;
    }

    public List<double> _getMajorTicks()
    {
      return majorTicks;
    }

    public void _setMajorTicks(List<double> values)
    {
      majorTicks = values;
      majorTickModels = new List<ITickValue>();
    }

    public List<double> _getMinorTicks()
    {
      return minorTicks;
    }

    public void _setMinorTicks(List<double> values)
    {
      minorTicks = values;
    }

    public virtual double _getActualValue(double value)
    {
      return value;
    }

    protected void MarkDirty()
    {
      dirty = ChartDataLoader.GetIntValue(1) != 0;
    }

    public void _refresh()
    {
      if (dirty)
      {
        // The flag is cleared before OnRefresh runs. An input setter called from inside OnRefresh
        // therefore leaves the scale dirty for the next getter instead of recursing.
        dirty = ChartDataLoader.GetIntValue(0) != 0;
        OnRefresh();
      }
    }
  }
}
