/*
 * Defines the date-based counterpart of ChartFieldSteps: a derived field, named by the transform's
 * outputAs, that wraps a date source field and its bin transform. It turns a low-to-high range
 * into a list of bin boundaries. toSteps prefers the bin's explicit steps, sorted and merged with
 * the range ends, and otherwise asks LinearScale2 for ticks. A transform without a bin produces an
 * empty list. The boundary logic matches the numeric version line for line.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class DataSourceSteps : DataFieldBase, IOriginalFieldSteps, IFieldDefinition, IValueEquatable<IFieldDefinition> {
    private readonly IDateFieldDefinition sourceField;
    private readonly IBinTransform binOption;
    
    public IBinTransform _option() {
      return binOption;
    }
    
    public IFieldDefinition originalField() {
      return sourceField;
    }
    
    public DataSourceSteps(IBinTransform a, IDateFieldDefinition b) : base(a.outputAs, (GrapeCity.DataVisualization.Options.DataType)1, b._dataSource) {
      if (b == null)
      {
        throw new ChartException2((GrapeCity.DataVisualization.Chart.ErrorCode)16, System.Array.Empty<object>());
      }
      binOption = a;
      sourceField = b;
    }
    
    /// <summary>
    /// The range values arrive as doubles, so any date to number conversion happens before this
    /// call.
    /// </summary>
    public System.Collections.Generic.List<double> toSteps(double a, double b)
    {
      IBinSteps c = _option().bin;
      if (c != null)
      {
        System.Collections.Generic.List<double> d = c.steps;
        if (d != null)
        {
          if (ArrayUtil.isArray(d) && d.Count > 0)
          {
            return ToStepsForArray(a, b, d);
          }
        }
        return ToTicks(a, b, 4.0);
      }
      return new System.Collections.Generic.List<double>();
    }
    
    /// <summary>
    /// For example, a=3, b=10, c=[1,4] sorts to [1,4]. The value 1 is skipped because it is not
    /// above 3, 4 is kept, and 10 is appended because 4 is below it, giving [3,4,10].
    /// </summary>
    private System.Collections.Generic.List<double> ToStepsForArray(double a, double b, System.Collections.Generic.List<double> c)
    {
      double e = default(double);
      System.Collections.Generic.List<double> d = new System.Collections.Generic.List<double>();
      System.Collections.Generic.List<double> k = ArrayExtensions.concat<double>(new System.Collections.Generic.List<double>(), c);
      // Ascending numeric comparer used for the sort below.
      System.Comparison<double> m = (x, y) => x > y ? 1 : (x < y ? -1 : 0);
      ArrayExtensions.Sort<double>(k, m);
      e = a;
      ArrayExtensions.Push<double>(d, new double[] { e });
      foreach (var g in k)
      {
        if (g > e)
        {
          ArrayExtensions.Push<double>(d, new double[] { g });
          e = g;
        }
      }
      if (e < b)
      {
        ArrayExtensions.Push<double>(d, new double[] { b });
      }
      return d;
    }
    
    /// <summary>
    /// Returns whatever ticks LinearScale2 computes for the range and c.
    /// </summary>
    private System.Collections.Generic.List<double> ToTicks(double a, double b, double c = 4)
    {
      LinearScale2 d = new LinearScale2(a, b, c);
      return d._ticks();
    }
    
    public override bool equalsWith(IFieldDefinition a)
    {
      if (!base.equalsWith(a))
      {
        return false;
      }
      if (a is ChartFieldSteps)
      {
        ChartFieldSteps b = a as ChartFieldSteps;
        return originalField().equalsWith(b.originalField());
      }
      return false;
    }
  }
}
