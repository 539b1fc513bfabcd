/*
 * Matches legend options from a plot area's settings to the legends its plots declare. The
 * constructor splits the options into merge options and plain ones. The first _findLegendOption
 * call walks the layout: LayoutTraversalContext visits each plot, and PlotLegendContext passes
 * each legend descriptor to AddLegendSpec. Point layout lists found on the way are walked
 * afterwards, into the same spec list. The resulting PlotLegendItem list is cached and searched by
 * plot definition and legend type.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendItemBuilder2
        : ILegendOptionPicker
    {
        /// <summary>
        /// Holds options without a merge list. TakeLegendOption splices options out of this list as
        /// they are assigned, so no option is handed out twice.
        /// </summary>
        private readonly List<LegendOption3> _legendOptions = new List<LegendOption3>();
        private List<ILegendSpec> _legendSpecs = null;
        protected readonly IPlotAreaDefinition2 PlotAreaDefinition;
        /// <summary>
        /// Holds options with a non-null merge list. These are never removed, so several legends
        /// can share one of them.
        /// </summary>
        public List<LegendOption3> _mergeOptions { get; private set; } = new List<LegendOption3>();

        public LegendItemBuilder2(IPlotAreaDefinition2 plotAreaDefinition)
        {
            PlotAreaDefinition = plotAreaDefinition;
            foreach (LegendOption3 option in plotAreaDefinition._plotAreaOption.legends)
            {
                LegendOption3[] options = new LegendOption3[ChartDataLoader.GetIntValue(1)];
                options[ChartDataLoader.GetIntValue(0)] = option;
                // Only options whose merge list is set go to _mergeOptions, which is why
                // FindMergeOption reads option.merge without a null check.
                if (option.merge == null)
                    ArrayExtensions.Push<LegendOption3>(_legendOptions, options);
                else
                    ArrayExtensions.Push<LegendOption3>(_mergeOptions, options);
            }
        }

        private List<ILegendSpec> BuildLegendSpecs(IPlotAreaDefinition2 plotAreaDefinition)
        {
            List<ILegendSpec> legendSpecs = new List<ILegendSpec>();
            CollectLegendSpecs(plotAreaDefinition, legendSpecs);
            return legendSpecs;
        }

        /// <summary>
        /// Each call gets its own context but shares the spec list. Point layouts queued while
        /// walking this layout are walked only after it finishes, so their specs come after the
        /// outer plots' specs.
        /// </summary>
        private void CollectLegendSpecs(IChartModel layout, List<ILegendSpec> legendSpecs)
        {
            LayoutTraversalContext context = new LayoutTraversalContext();
            context.Owner = this;
            context.LegendItems = legendSpecs;
            context.PlotLayouts = new List<IChartModel>();
            layout._traverseLayoutDefinition(new LayoutCallback<IPlotDefinition>(context.TraversePlot));
            foreach (IChartModel pointLayout in context.PlotLayouts)
                CollectLegendSpecs(pointLayout, context.LegendItems);
        }

        private void AddLegendSpec(List<ILegendSpec> legendSpecs, IPlotDefinition2 plotDefinition, ILegendDescriptor legend)
        {
            // A merge option naming this plot and legend type wins; otherwise the first unused
            // plain option of that type is taken. When neither exists, no spec is added, and
            // _findLegendOption later returns null for this pair.
            LegendOption3 option = FindMergeOption(plotDefinition._plotOption.name, legend._legendType);
            if (option == null)
                option = TakeLegendOption(legend._legendType);
            if (option != null)
            {
                ILegendSpec[] specs = new ILegendSpec[ChartDataLoader.GetIntValue(1)];
                specs[ChartDataLoader.GetIntValue(0)] = new PlotLegendItem(plotDefinition, legend._legendType, option);
                ArrayExtensions.Push<ILegendSpec>(legendSpecs, specs);
            }
        }

        private LegendOption3 FindMergeOption(string plotName, LegendType legendType)
        {
            foreach (LegendOption3 option in _mergeOptions)
            {
                foreach (SeriesItem item in option.merge)
                {
                    if (plotName == item.plotName && item.type == legendType)
                        return option;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first option of the given type, in list order, after splicing it out of
        /// _legendOptions. Returns null when none of that type is left.
        /// </summary>
        private LegendOption3 TakeLegendOption(LegendType legendType)
        {
            for (int index = ChartDataLoader.GetIntValue(0); index < _legendOptions.Count; index += ChartDataLoader.GetIntValue(1))
            {
                if (ArrayExtensions.Get<LegendOption3>(_legendOptions, index).type == legendType)
                    return ArrayExtensions.Get<LegendOption3>(
                        ArrayExtensions.splice<LegendOption3>(_legendOptions, index, ChartDataLoader.GetIntValue(1), Array.Empty<LegendOption3>()),
                        ChartDataLoader.GetIntValue(0));
            }

            return null;
        }

        public LegendOption3 _findLegendOption(IPlotDefinition2 plotDefinition, LegendType legendType)
        {
            // Building the specs consumes _legendOptions, so it runs once; later calls only search
            // the cached list.
            if (_legendSpecs == null)
                _legendSpecs = BuildLegendSpecs(PlotAreaDefinition);
            foreach (ILegendSpec spec in _legendSpecs)
            {
                // Both operands are interface-typed, so this compares references: the caller must
                // pass the same plot definition object that was seen during traversal.
                if (spec.PlotDefinition != plotDefinition)
                    continue;
                if (spec.LegendType != legendType)
                    continue;
                return spec.Option;
            }

            return null;
        }

        /// <summary>
        /// Holds the state for walking one layout: the owner whose AddLegendSpec is called, the
        /// shared spec list, and the point layouts queued for a later pass.
        /// </summary>
        private sealed class LayoutTraversalContext
        {
            public LegendItemBuilder2 Owner;
            public List<ILegendSpec> LegendItems;
            public List<IChartModel> PlotLayouts;
            public LayoutCallback<IPlotDefinition2> PlotCallback;

            internal void TraversePlot(IPlotDefinition plot)
            {
                LayoutCallback<IPlotDefinition2> callback = PlotCallback;
                if (callback == null)
                    callback = PlotCallback = new LayoutCallback<IPlotDefinition2>(CollectLegends);
                plot._traversePlotDefinition(callback);
            }

            internal void CollectLegends(IPlotDefinition2 plotDefinition)
            {
                PlotLegendContext legendContext = new PlotLegendContext();
                legendContext.PlotDefinition = plotDefinition;
                legendContext.Context = this;
                legendContext.PlotDefinition._traverseLegendDefinition(new LayoutCallback<ILegendDescriptor>(legendContext.AddLegendItem));
                // Nested point layouts are only queued here; CollectLegendSpecs walks them once
                // the current traversal has ended.
                if (legendContext.PlotDefinition._pointLayoutListDefinition != null)
                {
                    IChartModel[] layouts = new IChartModel[ChartDataLoader.GetIntValue(1)];
                    layouts[ChartDataLoader.GetIntValue(0)] = legendContext.PlotDefinition._pointLayoutListDefinition;
                    ArrayExtensions.Push<IChartModel>(PlotLayouts, layouts);
                }
            }
        }

        /// <summary>
        /// Binds one plot definition to the traversal, so each legend callback knows which plot the
        /// legend belongs to.
        /// </summary>
        private sealed class PlotLegendContext
        {
            public IPlotDefinition2 PlotDefinition;
            public LayoutTraversalContext Context;

            internal void AddLegendItem(ILegendDescriptor legend)
            {
                Context.Owner.AddLegendSpec(Context.LegendItems, PlotDefinition, legend);
            }
        }
    }
}
