/*
 * Chart axis time steps are rounded to readable intervals. ChartTimeSpan stores a duration as a
 * double tick count and converts to and from seconds and days through loaded scale factors.
 * TimeTickCalculator.NiceTimeSpan takes a raw span and an optional date unit. Very short spans are
 * handled in ticks. Others pass through stages (minute, hour, day, month, year and beyond), each
 * trying a list of multipliers of the current minimum and raising the minimum to the stage bound
 * when none fits. Its private helpers convert units, compute a floor and pick the first fitting
 * multiple.
 */
using GrapeCity.DataVisualization.Options;

using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ChartTimeSpan
  {
    /// <summary>
    /// Held as double rather than long, so fractional ticks are kept and very large spans do not
    /// overflow.
    /// </summary>
    private readonly double _ticks;

    public const double TicksPerSecond = 1e+07;

    public ChartTimeSpan(double ticks)
    {
      _ticks = ticks;
    }

    /// <summary>
    /// Gets the number of ticks that represent the value of the current time span.
    /// </summary>
    public double Ticks => _ticks;

    /// <summary>
    /// Gets the value of the current time span expressed in whole and fractional seconds.
    /// </summary>
    public double TotalSeconds => _ticks / ChartDataLoader.GetDoubleValue(83);

    /// <summary>
    /// Gets the value of the current time span expressed in whole and fractional days.
    /// </summary>
    public double TotalDays => _ticks / ChartDataLoader.GetDoubleValue(83) / ChartDataLoader.GetDoubleValue(110);

    /// <summary>
    /// Creates a new time span from specified number of seconds.
    /// </summary>

    public static ChartTimeSpan fromSeconds(double seconds)
    {
      return new ChartTimeSpan(seconds * ChartDataLoader.GetDoubleValue(83));
    }

    public static ChartTimeSpan fromDays(double days)
    {
      return new ChartTimeSpan(days * ChartDataLoader.GetDoubleValue(83) * ChartDataLoader.GetDoubleValue(90) * ChartDataLoader.GetDoubleValue(51) * ChartDataLoader.GetDoubleValue(51));
    }
  };

  internal class TimeTickCalculator
  {
    private static readonly int secondsPerHour;
    private static readonly int secondsPerDay;
    private static readonly int secondsPerMonth;
    private static readonly int secondsPerYear;

    /// <summary>
    /// The unit sizes are computed once from loaded factors; month and year are fixed multiples of
    /// a day, not calendar lengths.
    /// </summary>
    static TimeTickCalculator()
    {
      secondsPerHour = ChartDataLoader.GetIntValue(128) * ChartDataLoader.GetIntValue(128);
      secondsPerDay = secondsPerHour * ChartDataLoader.GetIntValue(54);
      secondsPerMonth = secondsPerDay * ChartDataLoader.GetIntValue(130);
      secondsPerYear = secondsPerDay * ChartDataLoader.GetIntValue(131);
    }

    /// <summary>
    /// The result is always at least the minimum unit from dateMode when one is given.
    /// </summary>
    public static ChartTimeSpan NiceTimeSpan(ChartTimeSpan timeSpan, DateMode? dateMode)
    {
      double min = ChartDataLoader.GetDoubleValue(1);

      double nice;

      if (dateMode.HasValue)
      {
        min = getDateModeValueInSeconds(dateMode);
      }

      // Short-span branch: the step grows by a fixed factor until ticks fits within one factor of
      // it, then the first of four candidate multiples of step that reaches ticks is kept, or the
      // last candidate if none does.
      if (timeSpan.TotalSeconds < ChartDataLoader.GetDoubleValue(36) && min < ChartDataLoader.GetDoubleValue(1))
      {
        double ticks = timeSpan.Ticks;
        double step = getFloor(min).Ticks;
        for (; ticks > ChartDataLoader.GetDoubleValue(36) * step; step *= ChartDataLoader.GetDoubleValue(36))
        {
        }

        nice = step;
        if (ticks > nice)
          nice *= ChartDataLoader.GetDoubleValue(16);
        if (ticks > nice)
          nice = ChartDataLoader.GetDoubleValue(31) * step;
        if (ticks > nice)
          nice = ChartDataLoader.GetDoubleValue(36) * step;
        return new ChartTimeSpan(nice);
      }

      // Rounded up to whole seconds, so a zero span returns the floor of the minimum unit
      // directly.
      double max = MathHelper.ceil(timeSpan.TotalSeconds);

      if (max == ChartDataLoader.GetDoubleValue(0))
        return getFloor(min);

      nice = ChartDataLoader.GetDoubleValue(1);

      // Each stage only applies while min is below its bound; a zero from niceNumber means no
      // multiple fitted, and min is raised so the next stage starts from that unit.
      if (min < ChartDataLoader.GetIntValue(128))
      {
        if (max < ChartDataLoader.GetIntValue(128))
        {
          nice = niceNumber(new List<double> { ChartDataLoader.GetDoubleValue(1), ChartDataLoader.GetDoubleValue(16), ChartDataLoader.GetDoubleValue(31), ChartDataLoader.GetDoubleValue(36), ChartDataLoader.GetDoubleValue(30), ChartDataLoader.GetDoubleValue(85) }, max, (int)min);

          if (nice != ChartDataLoader.GetDoubleValue(0))
            return ChartTimeSpan.fromSeconds(nice);
        }

        min = ChartDataLoader.GetIntValue(128);
      }

      if (min < secondsPerHour)
      {
        if (max < secondsPerHour)
        {
          nice = niceNumber(new List<double> { ChartDataLoader.GetDoubleValue(1), ChartDataLoader.GetDoubleValue(16), ChartDataLoader.GetDoubleValue(31), ChartDataLoader.GetDoubleValue(36), ChartDataLoader.GetDoubleValue(30), ChartDataLoader.GetDoubleValue(85) }, max, (int)min);
          if (nice != ChartDataLoader.GetDoubleValue(0))
            return ChartTimeSpan.fromSeconds(nice);
        }

        min = secondsPerHour;
      }


      if (min < secondsPerDay)
      {
        if (max < secondsPerDay)
        {
          nice = niceNumber(new List<double> { ChartDataLoader.GetDoubleValue(1), ChartDataLoader.GetDoubleValue(28), ChartDataLoader.GetDoubleValue(55), ChartDataLoader.GetDoubleValue(87) }, max, (int)min);
          if (nice != ChartDataLoader.GetDoubleValue(0))
            return ChartTimeSpan.fromSeconds(nice);
        }

        min = secondsPerDay;
      }

      if (min < secondsPerMonth)
      {
        if (max < secondsPerMonth)
        {
          nice = niceNumber(new List<double> { ChartDataLoader.GetDoubleValue(1), ChartDataLoader.GetDoubleValue(16), ChartDataLoader.GetDoubleValue(79), ChartDataLoader.GetDoubleValue(41) }, max, (int)min);
          if (nice != ChartDataLoader.GetDoubleValue(0))
            return ChartTimeSpan.fromSeconds(nice);
        }

        min = secondsPerMonth;
      }

      if (min < secondsPerYear)
      {
        if (max < secondsPerYear)
        {
          nice = niceNumber(new List<double> { ChartDataLoader.GetDoubleValue(1), ChartDataLoader.GetDoubleValue(16), ChartDataLoader.GetDoubleValue(28), ChartDataLoader.GetDoubleValue(40), ChartDataLoader.GetDoubleValue(55) }, max, (int)min);

          if (nice != ChartDataLoader.GetDoubleValue(0))
            return ChartTimeSpan.fromSeconds(nice);
        }

        min = secondsPerYear;
      }

      // The cast to long keeps the product from overflowing int before it becomes a double; a max
      // at or above this cap returns the cap itself.
      nice = (long)ChartDataLoader.GetIntValue(45) * (long)secondsPerYear;

      if (max < nice)
      {
        nice = niceNumber(new List<double> { ChartDataLoader.GetDoubleValue(1), ChartDataLoader.GetDoubleValue(16), ChartDataLoader.GetDoubleValue(31), ChartDataLoader.GetDoubleValue(36), ChartDataLoader.GetDoubleValue(37), ChartDataLoader.GetDoubleValue(54) }, max, (int)min);

        // When no multiple of min reaches max, the cap is used instead.
        if (nice == ChartDataLoader.GetDoubleValue(0))
          nice = (long)ChartDataLoader.GetIntValue(45) * (long)secondsPerYear;
      }

      return ChartTimeSpan.fromSeconds(nice);
    }

    /// <summary>
    /// Week and any unlisted mode keep the default set at the start.
    /// </summary>
    static double getDateModeValueInSeconds(DateMode? dateMode)
    {
      double ret = ChartDataLoader.GetDoubleValue(1);

      if (!dateMode.HasValue)
        return ret;

      switch (dateMode.GetValueOrDefault())
      {
        case DateMode.MilliSecond: ret = ChartDataLoader.GetIntValue(129); break;
        case DateMode.Second: ret = ChartDataLoader.GetDoubleValue(1); break;
        case DateMode.Minute: ret = ChartDataLoader.GetIntValue(128); break;
        case DateMode.Hour: ret = secondsPerHour; break;
        case DateMode.Day: ret = secondsPerDay; break;
        case DateMode.Week: break;
        case DateMode.Month: ret = secondsPerMonth; break;
        case DateMode.Year: ret = secondsPerYear; break;
        default: break;
      }

      return ret;
    }

    /// <summary>
    /// When value equals the loaded comparison value the one-second default is kept; values above
    /// the threshold are truncated to whole seconds; smaller values build a tick count by repeated
    /// multiplication, one factor for each whole unit of the offset value.
    /// </summary>
    static ChartTimeSpan getFloor(double value)
    {
      ChartTimeSpan ret = ChartTimeSpan.fromSeconds(ChartDataLoader.GetDoubleValue(1));

      if (value != ChartDataLoader.GetDoubleValue(39))
      {
        if (value > ChartDataLoader.GetDoubleValue(26))
        {
          ret = ChartTimeSpan.fromSeconds((int)value);
        }
        else
        {
          double valueBuf = value;
          double ticks = ChartDataLoader.GetDoubleValue(1);
          valueBuf += ChartDataLoader.GetDoubleValue(79);
          for (; valueBuf > ChartDataLoader.GetDoubleValue(0); valueBuf -= ChartDataLoader.GetDoubleValue(1))
          {
            ticks *= ChartDataLoader.GetDoubleValue(36);
          }
          ret = new ChartTimeSpan(ticks);
        }
      }

      return ret;
    }

    /// <summary>
    /// Scans in list order and returns the first multiple reaching pt, so lists must be ascending
    /// for the smallest fit. With multipliers 1, 2, 5, Mr 60 and pt 100 it skips 60 and returns
    /// 120. Zero means nothing fitted, and every caller checks for it.
    /// </summary>
    static double niceNumber(List<double> nice, double pt, double Mr)
    {
      for (int i = ChartDataLoader.GetIntValue(0); i < nice.Count; i += ChartDataLoader.GetIntValue(1))
      {
        double value = ArrayExtensions.Get<double>(nice, i) * Mr;
        if (pt <= value)
          return value;
      }

      return ChartDataLoader.GetDoubleValue(0);
    }
  }
}
