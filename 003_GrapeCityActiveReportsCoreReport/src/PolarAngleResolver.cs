/*
 * Connected pie label whose radius at a given angle is measured to the straight edge joining the
 * radial axis ticks on either side of that angle.
 */
using GrapeCity.ActiveReports.Core.Data.Expressions;
using GrapeCity.ActiveReports.Core.Data.Expressions.Parser;
using GrapeCity.ActiveReports.Core.Internal;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class PolarAngleResolver : PieConnectedLabel
  {
    public PolarAngleResolver(IDonutBarPointView pointView, ITextHolder textHolder, DataLabelOptions2 options)
      : base(pointView, textHolder, options)
    {
    }

    /// <summary>
    /// Null means no radius: either there is no axis, or the angle lies outside the range from the
    /// start angle to the start angle plus the sweep.
    /// </summary>
    protected override double? GetRadius(IRadialAxisLayout axis, double angle)
    {

#pragma warning disable 252, 618
      if (axis == null)
#pragma warning restore 252, 618
      {
        return null;
      }

      var startAngle = axis._startAngle();
      var endAngle = startAngle + axis._sweep;

      if (angle < startAngle || angle > endAngle)
      {
        return null;
      }

      var ticks = axis._scaleModel._ticks();
      double lowerIndex = 0;
      double upperIndex = ticks.Count - 1;
      double lowerValue;
      double upperValue;
      double span;
      double? value;

      // After the loop, lowerIndex is the last tick whose angle does not exceed the given angle.
      // upperIndex is the first tick beyond it, or the last tick if none is beyond.
      for (var index = 0; index < ticks.Count; index += 1)
      {
        var tick = ArrayExtensions.Get<double>(ticks, index);
        value = axis._scaleModel._value(tick);

        if ((double)value > angle)
        {
          upperIndex = index;
          break;
        }

        lowerIndex = index;
      }

      value = axis._scaleModel._value(ArrayExtensions.Get<double>(ticks, lowerIndex));
      lowerValue = (double)value;
      value = axis._scaleModel._value(ArrayExtensions.Get<double>(ticks, upperIndex));
      upperValue = (double)value;
      span = (upperValue - lowerValue);

      // R·cos(span/2)/cos(offset from the edge midpoint) is the distance from the centre to the
      // chord between the two tick points. For example, with ticks at 0 and 1, angle 0 gives R and
      // angle 0.5 gives about 0.878·R.
      return MathHelper.cos(span / 2d) / MathHelper.cos(MathHelper.abs(upperValue - angle - span / 2d)) * axis._radius;
    }
  }
}
