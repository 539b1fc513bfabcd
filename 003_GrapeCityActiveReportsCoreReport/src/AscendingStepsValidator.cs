/*
 * Checks that a list of doubles never decreases, calling ReportErrors once for each adjacent pair
 * that goes down, and returns the list unchanged; null passes through as null.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class AscendingStepsValidator : ValidatorBase<System.Collections.Generic.List<double>> {
    public AscendingStepsValidator(bool a = true) : base(a) {
    }
    
    public override System.Collections.Generic.List<double> validate(System.Collections.Generic.List<double> a, string b, object c)
    {
      if (a == null)
      {
        return null;
      }
      // Equal neighbours pass. For example, [1, 3, 2, 0] reports at index 2 and again at index 3.
      for (int d = 1; d < a.Count; d += 1)
      {
        if (ArrayExtensions.Get<double>(a, d) < ArrayExtensions.Get<double>(a, d - 1))
        {
          this.ReportErrors<System.Collections.Generic.List<double>>(a, b, c, (GrapeCity.DataVisualization.Chart.ErrorCode)17, System.Array.Empty<object>());
        }
      }
      return a;
    }
  }
}
