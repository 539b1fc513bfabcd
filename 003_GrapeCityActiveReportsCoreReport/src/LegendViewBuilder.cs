/*
 * Turns a plot view's definitions into legend views. It gathers legend data models for each
 * distinct plot definition, lets the built-in merge policies combine them, initializes each merged
 * model with the plot view, and then asks the view builder registry to create a view for each
 * model. Models come from the color, size, shape, background color and lightness encodings plus an
 * optional overlay legend, and each definition's list is sorted by DataModelComparer.
 */
using System;
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendViewBuilder
    {
        private readonly ILegendViewBuilder viewBuilder;
        public LegendViewBuilder(ILegendViewBuilder a = null)
        {
            // A null argument falls back to a new LegendViewBase3 instance.
            this.viewBuilder = (a != null) ? a : new LegendViewBase3();
        }
        public System.Collections.Generic.List<ILegendView> _buildLegendViews(IPlotView2 a)
        {
            System.Collections.Generic.List<ILegend> collected = new System.Collections.Generic.List<ILegend>();
            // Definitions are visited in first-seen order; a null model list is skipped, so a plot
            // with no legend models adds nothing.
            foreach (IPlotDefinition2 definition in CollectPlotDefinitions(a))
            {
                System.Collections.Generic.List<ILegend> models = BuildDataModels(definition);
                if (models != null)
                {
                    ArrayExtensions.Push(collected, ArrayExtensions.toArray(models));
                }
            }
            System.Collections.Generic.List<ILegend> merged = collected;
            // Each policy receives the previous policy's output, so the order of policies matters;
            // the policies themselves are picked from the unmerged list with an empty plugin list.
            foreach (ILegendMergePolicy policy in LegendMergePolicyRegistry._defaultBuildInLegendMergePolicies()._legendMergePolicies(merged, new List<IPluginConfig>(), null))
            {
                merged = policy._merge(merged, a._getDefinition()._getLegendOptionPickPolicy());
            }
            List<IPluginConfig> plugins = a._getDefinition()._plotAreaOption.plugins;
            PluginCollection pluginCollection = a._getDefinition()._pluginCollection;
            // Every merged model is initialized with the plot view before any view is built.
            foreach (ILegend model in merged)
            {
                model.Init(a);
            }
            List<ILegendView> views = new List<ILegendView>();
            foreach (ILegend model in merged)
            {
                // A null view from the registry is left out of the result.
                ILegendView view = LegendViewBuilderRegistry._defaultBuildInLegendViewBuilders()._legendView(a, model, viewBuilder, plugins, pluginCollection);
                if (view != null)
                {
                    ArrayExtensions.Push(views, new ILegendView[] { view });
                }
            }
            return ArrayExtensions.filter(views, new Func<ILegendView, bool>(view => view != null));
        }
        protected List<ILegend> BuildDataModels(IPlotDefinition2 a)
        {
            System.Collections.Generic.List<ILegend> models = new System.Collections.Generic.List<ILegend>();
            IEncodingsDefinition2 encodings = a._getEncodingsDefinition();
            foreach (ILegendDefinition definition in new List<ILegendDefinition>
            {
                encodings._getColorEncodingDefinition(),
                encodings._getSizeEncodingDefinition(),
                encodings._getShapeEncodingDefinition(),
                encodings._getBackgroundColorEncodingDefinition(),
                encodings._getLightnessEncodingDefinition()
            })
            {
                // Encodings without a definition are skipped, as are definitions that produce no
                // model.
                if (definition == null)
                {
                    continue;
                }
                ILegend model = definition._createDataModel();
                if (model != null)
                {
                    ArrayExtensions.Push(models, new ILegend[] { model });
                }
            }
            // An overlay legend from the plugin-aware registry is appended when one is built.
            ILegend overlay = LegendDataModelBuilderRegistry._defaultBuildInOverlayLegendDataModelBuilders()._overlayLegendDataModel(a, null, a._pluginCollection);
            if (overlay != null)
            {
                ArrayExtensions.Push(models, new ILegend[] { overlay });
            }
            // An empty list is reported as null so that the caller adds nothing for this
            // definition.
            if (models.Count > 0)
            {
                DataModelComparer comparer = new DataModelComparer();
                ArrayExtensions.Sort(models, new Comparison<ILegend>((b, c) => comparer.compare(b, c)));
                return models;
            }
            return null;
        }
        private List<IPlotDefinition2> CollectPlotDefinitions(IPlotView2 a)
        {
            System.Collections.Generic.List<IPlotDefinition2> definitions = new System.Collections.Generic.List<IPlotDefinition2>();
            foreach (IPlotViewBase plotView in a._getPlotViews())
            {
                IPlotDefinition2 definition = plotView._getDefinition();
                // Plot views that share one definition add it only once; for example, views using
                // A, A and B yield [A, B].
                if (ArrayExtensions.indexOf(definitions, definition) == -1)
                {
                    ArrayExtensions.Push(definitions, new IPlotDefinition2[] { definition });
                }
            }
            return definitions;
        }
    }
}
