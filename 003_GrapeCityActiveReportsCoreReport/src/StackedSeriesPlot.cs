/*
 * Stacks bar series values per X index and then rescales them. AccumulateSeriesValues walks the
 * series in list order. It keeps separate running totals for non-negative and negative values, and
 * stores on each point its running total and the total before it. ComputeStackedValues reads those
 * stored display values, so it needs them written first. It finds the highest and lowest value at
 * each X index and divides the values by that spread. buildPlotLayout offers this object only to
 * bar series views.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class StackedSeriesPlot : ChartPlotBase2, IPlotLayoutBuilder, IInterfaceQuery
  {
    protected override void AccumulateSeriesValues(List<ICartesianSeriesView> seriesViews, string fieldName, string groupName)
    {
      double? xIndex = null, value = null;
      // Totals are keyed by X value index, so points from different series at the same index stack
      // on each other.
      var positiveTotals = new IValueStore<double?, double?>();
      var negativeTotals = new IValueStore<double?, double?>();
      foreach (var series in seriesViews)
      {
        foreach (var pointView in series._filterPointViews())
        {
          var point = pointView;
          double? previous = null,
          current;
          double increment;
          xIndex = point._getXValueIndex();
          value = point._value();
          // A missing value counts as 0, so the point still gets a display value on the
          // non-negative stack.
          if (!value.HasValue)
          {
            value = 0.0;
          }

          current = value;
          increment = 0;
          // Value can no longer be null here, so the sign alone picks the stack, and 0 goes to the
          // non-negative one.
          if (current.GetValueOrDefault() >= increment &
            current.HasValue)
          {
            previous = positiveTotals._get(xIndex);
            // For range points an empty stack starts at 0; other points keep a null previous value
            // when they are first at their index.
            if (point._isRangePointView())
            {
              if (!previous.HasValue)
              {
                previous = 0;
              }
            }

            current = value;
            increment = previous.HasValue ? previous.Value : 0;
            if (!current.HasValue)
            {
              value = null;
            }
            else
              value = current.GetValueOrDefault() + increment;

            // Example at one index: values 3, 2 and -4 give display 3 (previous null), 5 (previous
            // 3) and -4 (previous null, as the negative stack was empty).
            positiveTotals._set(xIndex, value);
          }
          else
          {
            previous = negativeTotals._get(xIndex);
            if (point._isRangePointView())
            {
              if (!previous.HasValue)
              {
                previous = 0;
              }
            }

            current = value;
            increment = previous.HasValue ? previous.Value : 0;
            if (!current.HasValue)
            {
              value = null;
            }
            else
              value = current.GetValueOrDefault() + increment;

            negativeTotals._set(xIndex, value);
          }

          point._setPreviousDisplayValue(previous);
          point._setDisplayValue(value);
        }
      }
    }

    protected override void ComputeStackedValues(List<ICartesianSeriesView> seriesViews, string fieldName, string groupName)
    {
      double currentValue = default;
      double? value = default, maximum = default, minimum = default, xIndex = default, upper = default, lower = default;
      var maxima = new IValueStore<double?, double?>();
      var minima = new IValueStore<double?, double?>();
      foreach (var series in seriesViews)
      {
        foreach (var pointView in series._filterPointViews())
        {
          var pointIndex = pointView._getXValueIndex();
          // Each point contributes its previous and current display values with null read as 0, so
          // 0 always falls within the spread of an index that has a display value.
          var values = new List<double>();
          var display = pointView._getDisplayValue();
          if (display != null)
          {
            double previousValue = 0;
            currentValue = 0;
            value = display.value;
            if (value.HasValue)
            {
              value = display.value;
              currentValue = value.Value;
            }

            value = display.previous;
            if (value.HasValue)
            {
              value = display.previous;
              previousValue = value.Value;
            }

            ArrayExtensions.Push(values, new[] { previousValue });
            ArrayExtensions.Push(values, new[] { currentValue });
          }

          foreach (var item in values)
          {
            // Both stores start empty, so the first value at an index sets its maximum and
            // minimum.
            maximum = maxima._get(pointIndex);
            minimum = minima._get(pointIndex);
            if (!maximum.HasValue || maximum.Value < item)
            {
              maxima._set(pointIndex, item);
            }

            if (!minimum.HasValue || minimum.Value > item)
            {
              minima._set(pointIndex, item);
            }
          }
        }
      }

      foreach (var series in seriesViews)
      {
        foreach (var pointView in series._filterPointViews())
        {
          xIndex = pointView._getXValueIndex();
          upper = maxima._get(xIndex);
          lower = minima._get(xIndex);

          // Continuing the example, max 5 and min -4 give range 9, so the display values become
          // 3/9, 5/9 and -4/9, and the middle point's previous value becomes 3/9.
          var range = (upper.HasValue ? upper.Value : 0) - (lower.HasValue ? lower.Value : 0);
          // A zero range leaves the point untouched instead of producing infinite or NaN values.
          if (range != 0)
          {
            double share = 0;
            var display = pointView._getDisplayValue();
            if (display != null)
            {
              value = display.value;
              if (value.HasValue)
              {
                value = display.value;
                share = value.Value;
              }

              value = display.previous;
              if (value.HasValue)
              {
                value = display.previous;
                var previousShare = value.Value;
                pointView._setPreviousDisplayValue(previousShare / range);
              }
            }

            // With no display value, or a null value, share stays 0 and the display value becomes
            // 0; a null previous value is left as it was.
            pointView._setDisplayValue(share / range);
          }
        }
      }
    }

    public override IPlotLayout buildPlotLayout(ICartesianPlotView plotView, List<IPluginConfig> configs)
    {
      // Only bar series views get this object as their layout; other plot views get null.
      if (plotView is IBarSeriesView)
      {
        return this;
      }

      return null;
    }
  }
}
