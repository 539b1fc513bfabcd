/*
 * Pairs a plot's type options with its list of series options; Plot can be replaced after
 * construction, while the Series reference is fixed, though the list it points to can still be
 * changed by anyone holding it.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PlotBinding
    {
        private ITypeOptions plot;
        private List<PlotOption2> series;

        public PlotBinding(ITypeOptions plot, List<PlotOption2> series)
        {
            Plot = plot;
            Series = series;
        }

        public ITypeOptions Plot
        {
            get { return plot; }
            set { plot = value; }
        }

        public List<PlotOption2> Series
        {
            get { return series; }
            private set { series = value; }
        }
    }
}
