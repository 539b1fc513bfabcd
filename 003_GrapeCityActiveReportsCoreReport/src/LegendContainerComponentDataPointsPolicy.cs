/*
 * Supplies one shared data-points policy for legends that carry a single definition or an overlay
 * of definitions. It gathers the point views of every plot view related to the legend and returns
 * them in ascending data-index order.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendContainerComponentDataPointsPolicy : ILegendDataPointsPolicy, IInterfaceQuery, ILegendDataPointsPolicyBuilderHost
    {
        public static readonly LegendContainerComponentDataPointsPolicy _legendDataPointsPolicy = new LegendContainerComponentDataPointsPolicy();

        public ILegendDataPointsPolicy _buildDataPointsPolicy(ILegend legend)
        {
            // Legends that are neither a definition host nor an overlay get null instead of this
            // policy.
            if ((!(legend as ILegendDefinitionHost == null)) || !(legend as IOverlayLegend == null))
            {
                return this;
            }
            else
            {
                return null;
            }
        }

        public List<IChartPointView> _getPointViews(IPlotView2 renderer, ILegend legend)
        {
            var pvs = new List<IChartPointView>();
            foreach (var pv in legend._findRelatedPlotViews(renderer))
            {
                foreach (var point in pv._getPointViews())
                {
                    ArrayExtensions.Push(pvs, new IChartPointView[] { point });
                }
            }

            // The comparer subtracts the indices, so a point with index 2 sorts before one with
            // index 5 regardless of which plot view it came from.
            ArrayExtensions.Sort(pvs, new Func<IChartPointView, IChartPointView, double>((a, b) => a._dataIndex - b._dataIndex));

            return pvs;
        }

        public IInterfaceQuery queryInterface(string name)
        {
            if ((name == QueryInterface.DATAPOINTSPOLICY))
            {
                return this;
            }

            if ((name == QueryInterface.LEGENDCONTAINERPOINTSPOLICY))
            {
                return this;
            }

            return null;
        }
    }
}
