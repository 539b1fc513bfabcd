/*
 * Groups consecutive plot options into bindings by layout type and turns each binding into a plot
 * definition using the default built-in layout builders. An option without a layout joins the
 * current group. A change of layout type closes the group and starts a new one. If no definition
 * results, a default chart plot with no options is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LayoutDefinitionBuilder
    {
        /// <summary>
        /// Grouping only looks at neighbours. Options with layouts A, none, A, B, A give the
        /// bindings [A: 1,2,3], [B: 4] and [A: 5], because non-adjacent groups of the same type are
        /// not merged.
        /// </summary>
        public List<IPlotDefinition> _buildLayoutDefinitions(IChartModel chart, List<PlotOption2> plotOptions, List<IAxis2> axes)
        {
            var bindings = new List<PlotBinding>();
            PlotBinding current = new PlotBinding(null, new List<PlotOption2>());
            foreach (PlotOption2 plotOption in plotOptions)
            {
                var layout = plotOption.encodings.layout;
                if (layout == null)
                {
                    // Leading options without a layout get a placeholder layout. A later option
                    // with a layout is compared against that placeholder's type.
                    if (current.Plot == null)
                    {
                        current.Plot = new JsonLayoutOptions(default(Nullable<System.Text.Json.JsonElement>), default(Nullable<bool>));
                    }

                    current.Series.Add(plotOption);
                    continue;
                }

                if (current.Plot == null)
                {
                    current.Plot = layout;
                    current.Series.Add(plotOption);
                    continue;
                }

                if (current.Plot.type != layout.type)
                {
                    bindings.Add(current);
                    current = new PlotBinding(layout, new List<PlotOption2>());
                }

                current.Series.Add(plotOption);
            }

            // Plot is still null only when plotOptions was empty, because every iteration sets it.
            // An empty input therefore yields no binding.
            if (current.Plot != null)
            {
                bindings.Add(current);
            }

            var definitions = new List<IPlotDefinition>();
            foreach (var binding in bindings)
            {
                var configs = new List<IPluginConfig>();
                definitions.Add(LayoutPluginCatalog._defaultBuildInLayoutBuilders()._layoutDefinition(chart, binding.Plot, binding.Series, axes, configs));
            }

            // Each binding adds one definition, so this is reached only when plotOptions was
            // empty.
            if (definitions.Count <= 0)
            {
                var emptyOptions = new List<PlotOption2>();
                definitions.Add(new ChartPlotDefault(chart, emptyOptions, axes, null));
            }

            return definitions;
        }

        /// <summary>
        /// Shared instance. The class holds no fields, so sharing it carries no state between
        /// calls.
        /// </summary>
        public static readonly LayoutDefinitionBuilder __layoutDefinitionListBuilder = new LayoutDefinitionBuilder();
    }
}
