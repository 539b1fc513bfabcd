/*
 * Computes error-bar extents for chart series in three ways: a stored factor times each value, a
 * scaled sample standard deviation, and the standard error of the mean. Each calculator takes a
 * list of nullable doubles and returns one SeriesPoint per input, in the same order. Null or NaN
 * inputs become an illegal point, so indexes stay aligned with the series. The two statistical
 * calculators filter out missing values first, then derive one shared extent that every valid
 * point receives. Each returns null instead of a list when it has too little input.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PercentCalculator : IErrorBarCalculator
  {
    /// <summary>
    /// Factor applied to each value; it starts from a loader-supplied default and is replaced by
    /// the percent setter.
    /// </summary>
    private double _upperConstant;
    public PercentCalculator()
    {
      _upperConstant = ChartDataLoader.GetDoubleValue(56);
    }
    /// <summary>
    /// Always returns false; points from this calculator keep each input value as their join value.
    /// </summary>
    public bool _replaceJoin()
    {
      return 0 != 0;
    }
    public double? percent
    {
      set
      {
        // Negative factors are rejected with an exception; a null assignment is ignored and keeps
        // the current factor.
        if (value != null && value < 0) {
          throw new ChartFormatException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(35), new object[] { value }); 
        }
        if (value != null)
        {
          _upperConstant = (double)value;  
        }
      }
    }
    public List<IErrorBarValue> _calculate(List<double?> values)
    {
      // A null or empty input yields null rather than an empty list.
      if (values != null && values.Count != 0)
      {
        var downList = new List<IErrorBarValue>();
        foreach (var value in values)
        {
          if (value == null || DoubleHelper.isNaN(value)) { 
            ArrayExtensions.Push(downList, new IErrorBarValue[] { SeriesPoint._illegal() }); 
          } else {
            // Plus and minus are the same, so the bar is symmetric; e.g. with percent set to 0.05,
            // a value of 40 gives plus = minus = 2 and join 40.
            var res = (double)value * _upperConstant;
            ArrayExtensions.Push(downList, new IErrorBarValue[] { SeriesPoint.From(res, res, (double)value) });
          }
        }
        return downList;
      }
      return null;
    }
  }
	internal class ScaledDeviationCalculator : IErrorBarCalculator
	{
    private double _multiplyConstant;
    public ScaledDeviationCalculator()
    {
      _multiplyConstant = 1;
    }

    /// <summary>
    /// Always returns true, matching the points below, which carry the mean instead of each input
    /// as their join value.
    /// </summary>
    public bool _replaceJoin()
    {
      return 1 != 0;
    }
    public double? scale
    {
      set
      {
        if (value != null && value < 0) {
          throw new ChartFormatException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(35), new object[] { value });
			  }
        if (value != null)
        {
          _multiplyConstant = (double)value;
        }
      }
    }
    public List<IErrorBarValue> _calculate(List<double?> values)
    {
      var filtered = ArrayExtensions.filter(values, e => (e != null && !DoubleHelper.isNaN(e)));
      // A sample deviation divides by count - 1, so fewer than two valid values returns null.
      if (filtered != null && filtered.Count > 1) {
        int count = filtered.Count;
        double? sum = ArrayExtensions.reduce<double?>(filtered, delegate(double? a, double? b) {
          if ((a == null || b == null)) return null as double?;
          return (a + b) as double?;
        }, (double?)(0));
        double avg = (double)sum.Value / count;
        double? variance = ArrayExtensions.reduce<double?>(filtered,
          (agg, n) => agg + (n - avg) * (n - avg), (double?)(0));
        // Example: values 2, 4, 6 give mean 4, squared deviations 4 + 0 + 4 = 8, 8 / 2 = 4, square
        // root 2, times the default scale 1 = 2.
        double stdev = ((double)(Math.Sqrt((double)variance.Value / (count - 1))) * _multiplyConstant);
        var downList = new List<IErrorBarValue>();
        foreach (var value in values)
        {
          if (value == null || DoubleHelper.isNaN(value)) { 
            ArrayExtensions.Push(downList, new IErrorBarValue[] { SeriesPoint._illegal() }); 
          } else {             
            // Every valid point gets the same extent and the mean as join; with 2, 4, 6 each point
            // is (2, 2, 4).
            ArrayExtensions.Push(downList, new IErrorBarValue[] { SeriesPoint.From(stdev, stdev, avg) });   
          }
        }
        return downList; 
      }
      return null;
    }
	}

  internal class StandardErrorCalculator : IErrorBarCalculator
  {
    public bool _replaceJoin()
    {
      return false;
    }

    public List<IErrorBarValue> _calculate(List<double?> values)
    {
      var filtered = ArrayExtensions.filter(values, e => (e != null && !DoubleHelper.isNaN(e)));
      if (filtered != null && filtered.Count > 1)
      {
        int count = filtered.Count;
        double? sum = ArrayExtensions.reduce<double?>(filtered, delegate(double? a, double? b) {
          if ((a == null || b == null)) return null as double?;
          return (a + b) as double?;
        }, (double?)(0));
        double avg = (double)sum.Value / count;
        double? variance = ArrayExtensions.reduce<double?>(filtered,
          (agg, n) => agg + (n - avg) * (n - avg), (double?)(0));
        // Sample deviation divided by the square root of the count; for 2, 4, 6 this is 2 /
        // sqrt(3), about 1.155.
        double stdev = (double)(Math.Sqrt((double)variance.Value / (count - 1)) / Math.Sqrt(count));
        var downList = new List<IErrorBarValue>();
        foreach (var value in values)
        {
          if (value == null || DoubleHelper.isNaN(value)) { 
            ArrayExtensions.Push(downList, new IErrorBarValue[] { SeriesPoint._illegal() }); 
          } else {
            // Unlike the scaled deviation, each point keeps its own value as the join.
            ArrayExtensions.Push(downList, new IErrorBarValue[] { SeriesPoint.From(stdev, stdev, (double)value) });
          }
        }
        return downList; 
      }
      return null;
		}
	}


  internal class SeriesPoint : IErrorBarValue
  {
    private double _plus;
    private double _minus;
    private double? _join;
    /// <summary>
    /// Returns null instead of a point when the join value is NaN.
    /// </summary>
    public static IErrorBarValue From(double? plus, double? minus, double value)
    {
      if (DoubleHelper.isNaN(value))
      {
        return null;
      }
      return new SeriesPoint(plus, minus, value);
    }
    /// <summary>
    /// Marks a missing input: NaN extents and a null join.
    /// </summary>
    public static IErrorBarValue _illegal()
    {
      return new SeriesPoint(double.NaN, double.NaN, null);
    }

    public double Plus
    {
      get {
        return _plus;
      }
    }
    /// <summary>
    /// Null and NaN are both stored as NaN, so the extent field is never null.
    /// </summary>
    public void setPlus(double? plus)
    {
      if (plus == null || DoubleHelper.isNaN(plus))
      {
        _plus = double.NaN;
        return;
      }
      _plus = (double)plus;
    }

    public double minus
    {
      get { return _minus; }
    }

      public void setMinus(double? minus)
      {
        if (minus == null || DoubleHelper.isNaN(minus))
        {
          _minus = double.NaN;
          return;
        }
        _minus = (double)minus;
      }

    public double? JoinValue
    {
      get { return _join; }
      // Null or NaN assignments are ignored, so this setter cannot clear a join value; only the
      // constructor can leave it null.
      set
      {
        if (value != null && !DoubleHelper.isNaN(value))
        {
          _join = value;
        }
      }
    }

    protected SeriesPoint(double? plus, double? minus, double? join)
    {
      setPlus(plus); 
      setMinus(minus);
      _join = join; 
    }
  }
}
