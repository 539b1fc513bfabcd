/*
 * Picks a data label's text colour, preferring the point's legend colour and falling back to its
 * series colour.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Infrastructure;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Chart.CSharp;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class LegendSeriesItem<T0> : TextDataLabelViewBase<T0> where T0 : ICartesianPointView
    {
        public LegendSeriesItem(T0 view, ITextHolder textHolder, DataLabelOptions2 options):base(view, textHolder, options)
        {
        }
        
        /// <summary>
        /// Returns null when the point has no legend colour and its series has no colour either.
        /// </summary>
        protected override IColor CreateTextFormat()
        {
            IColor color;
            T0 view=this.pointView;
            color = view._getLegendColor();
            if ((color == null))
            {
                view = this.pointView;
                color = view._getCartesianSeriesView().color;
            }
            
            return color;
        }
    }
}
