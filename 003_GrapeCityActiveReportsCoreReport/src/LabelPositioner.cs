/*
 * Base class for data labels placed around a radial axis. GetRadius gives the distance from the
 * centre that a label uses, which is the layout radius unless a subclass overrides it, as
 * ArcScaleItem does for tick-to-tick edges. ComputeLabelPosition decides between two text
 * positions by checking whether a label's far corner would cross that radius.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Infrastructure;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Chart.CSharp;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class LabelPositioner<T0> : LegendSeriesItem<T0> where T0 : ICartesianPointView
    {
        public LabelPositioner(T0 view, ITextHolder textHolder, DataLabelOptions2 options):base(view, textHolder, options)
        {
        }
        
        /// <summary>
        /// Returns null without a layout, so callers must handle a missing radius.
        /// </summary>
        protected virtual double? GetRadius(IRadialAxisLayout layout, double angle)
        {
            if ((layout == null))
            {
                return null;
            }
            
            return layout._radius;
        }
        
        /// <summary>
        /// Moves (x, y) by the label's width and height toward the side where the point at this
        /// angle and radius lies from the centre. An axis where that point matches the centre is
        /// left unchanged. If the moved corner falls outside the circle, the first loaded position
        /// is returned, and otherwise the second. For example, with the centre at 0,0, a radius of
        /// 100, an angle of 0 and a label 20×10 at 90,0, x becomes 110, and 110² is greater than
        /// 100², so the label counts as outside.
        /// </summary>
        protected GrapeCity.DataVisualization.Options.TextPosition ComputeLabelPosition(double x, double y, IPoint center, double radius, double angle, ISize size)
        {
            IPoint edge = new Point2D(center.X + (MathHelper.cos(angle) * radius), center.Y + (MathHelper.sin(angle) * radius));
            if ((edge.X > center.X))
            {
                x += size.width;
            }
            else if ((edge.X < center.X))
            {
                x -= size.width;
            }
            
            if ((edge.Y > center.Y))
            {
                y += size.height;
            }
            else if ((edge.Y < center.Y))
            {
                y -= size.height;
            }
            
            if ((((x - center.X) * (x - center.X)) + ((y - center.Y) * (y - center.Y))) > (radius * radius))
            {
                return (GrapeCity.DataVisualization.Options.TextPosition)ChartDataLoader.GetIntValue(14);
            }
            
            return (GrapeCity.DataVisualization.Options.TextPosition)ChartDataLoader.GetIntValue(1);
        }
    }
}
