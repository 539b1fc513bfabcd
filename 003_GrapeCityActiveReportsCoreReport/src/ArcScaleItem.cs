/*
 * Finds the distance from the centre at which a radial label sits, so that labels follow the
 * straight edges between neighbouring scale ticks instead of the circular arc. RadialLabelLayout
 * calls GetRadius, and the result replaces the plain axis radius that LabelPositioner returns by
 * default.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Infrastructure;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Chart.CSharp;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ArcScaleItem : RadialLabelLayout
    {
        public ArcScaleItem(ISymbolPointView view, ITextHolder textHolder, DataLabelOptions2 options):base(view, textHolder, options)
        {
        }
        
        /// <summary>
        /// Returns null when there is no layout or the angle lies outside the axis sweep. Otherwise
        /// it returns the distance from the centre to the chord joining the two ticks that bracket
        /// the angle.
        /// </summary>
        protected override double? GetRadius(IRadialAxisLayout layout, double angle)
        {
        if ((layout == null))
        {
            return null;
        }
        
        double startAngle = layout._startAngle();
        double endAngle = (startAngle + layout._sweep);
        if ((angle < startAngle) || (angle > endAngle))
        {
            return null;
        }
        
        // The loop keeps the last tick whose mapped value is at most the angle and stops at the
        // first tick past it. If the first tick is already past the angle, both indices stay 0 and
        // the span is 0.
        List<double> ticks = layout._scaleModel._ticks();
        double previousIndex = 0;
        double nextIndex = ticks.Count - 1;
        double? tickValue;
        for (int index = 0; index < ticks.Count; index += 1)
        {
            double tick = ArrayExtensions.Get<double>(ticks, index);
            tickValue = layout._scaleModel._value(tick);
            if (((double)(tickValue.Value) > angle))
            {
                nextIndex = index;
                break;
            }
            
            previousIndex = index;
        }
        
        tickValue = layout._scaleModel._value(ArrayExtensions.Get<double>(ticks, previousIndex));
        double previousValue = (double)(tickValue.Value);
        tickValue = layout._scaleModel._value(ArrayExtensions.Get<double>(ticks, nextIndex));
        double nextValue = (double)(tickValue.Value);
        double span = nextValue - previousValue;
        // The chord lies radius·cos(span/2) from the centre, and dividing by the cosine of the
        // offset from mid-span projects it along the angle. For ticks at 0 and 1.0, an angle of
        // 0.5 gives cos(0.5)·radius, and an angle of 0 gives cos(0.5)/cos(0.5), which is the full
        // radius at the tick.
        return (MathHelper.cos(span / 2) / MathHelper.cos(MathHelper.abs(nextValue - angle - span / 2))) * layout._radius;
    }
    }
}
