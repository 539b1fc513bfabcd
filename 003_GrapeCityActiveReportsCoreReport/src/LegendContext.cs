/*
 * Pairs a set of layout options with a list of legend views; both are assigned only in the
 * constructor and have private setters.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendContext
    {
        public LegendContext(ILayoutOptions options, List<ILegendView> views)
        {
            this.Options = options;
            this.LegendViews = views;
        }

        public List<ILegendView> LegendViews { get; private set; }
        public ILayoutOptions Options { get; private set; }
    }
}
