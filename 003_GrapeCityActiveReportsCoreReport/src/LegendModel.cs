/*
 * Abstract legend model that merges two legends into one. It gathers their descriptors in order,
 * takes the adopter and legend option from the first legend, concatenates both label lists and ORs
 * both kinds into one flag set. The first descriptor then decides the visual type and color
 * iterator, and related plot views are those whose definition matches any descriptor's plot
 * definition.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class LegendModel : IOverlayLegend, ILegend, IInterfaceQuery, IColorIteratorBuilderHost
    {
        private readonly LegendOption3 _option;
        private readonly ILegendAdopter _legendAdopter;
        private int _kindFlags;

        public List<ILegendDescriptor> _definitions { get; private set; }

        public List<string> _labels { get; private set; }

        /// <summary>
        /// Both arguments are read without null checks. from must also supply a legend adopter and
        /// a definition whose legend option becomes this model's option.
        /// </summary>
        public LegendModel(ILegend from, ILegend to)
        {
            _definitions = new List<ILegendDescriptor>();
            AddDefinitions(from);
            AddDefinitions(to);
            _legendAdopter = from._getLegendAdopter();
            _option = from._getDefinition()._getLegendOption();
            _labels = ArrayExtensions.concat(from._labels, to._labels);
            _kindFlags = 0;
            _applyKind(from.Kind());
            _applyKind(to.Kind());
        }

        /// <summary>
        /// An overlay legend contributes all its descriptors, a plain definition host contributes
        /// one, and a legend that is neither adds nothing.
        /// </summary>
        private void AddDefinitions(ILegend legend)
        {
            if (legend is IOverlayLegend overlayLegend)
            {
                ArrayExtensions.Push(_definitions, ArrayExtensions.toArray(overlayLegend._definitions));
            }
            else if (legend is ILegendDefinitionHost definitionHost)
            {
                ArrayExtensions.Push(_definitions, new ILegendDescriptor[] { definitionHost._getDefinition() });
            }
        }

        public ILegendAdopter _getLegendAdopter()
        {
            return _legendAdopter;
        }

        /// <summary>
        /// Kinds accumulate as bit flags: applying 1 and then 4 makes Kind() return 5. Flags are
        /// never cleared after the constructor resets them to 0.
        /// </summary>
        public void _applyKind(int kind)
        {
            _kindFlags |= kind;
        }

        public int Kind()
        {
            return _kindFlags;
        }

        public LegendOption3 _getOption()
        {
            return _option;
        }

        /// <summary>
        /// The first descriptor stands for the whole legend, so this assumes at least one
        /// descriptor was gathered from the two source legends.
        /// </summary>
        public ILegendDescriptor _getDefinition()
        {
            return ArrayExtensions.Get(_definitions, 0);
        }

        public GrapeCity.DataVisualization.Chart.LegendVisualType _visualType()
        {
            return _getDefinition()._legendVisualType;
        }

        protected ILegendSymbol _buildSymbolView(ILegendDescriptor definition)
        {
            return definition._getPlotDefinition()._legendSymbolViewBuilder._buildLegendSymbolView(definition._getPlotDefinition());
        }

        public bool _getAvailable()
        {
            return true;
        }

        /// <summary>
        /// Keeps the views of release, in their order, whose definition is found by indexOf among
        /// the descriptors' plot definitions.
        /// </summary>
        public List<IPlotViewBase> _findRelatedPlotViews(IPlotView2 release)
        {
            List<IPlotDefinition2> definitions = ArrayExtensions.Map(_definitions, definition => definition._getPlotDefinition());
            return ArrayExtensions.filter(release._getPlotViews(), view => ArrayExtensions.indexOf(definitions, view._getDefinition()) >= 0);
        }

        public void _refresh(IPlotView2 release)
        {
        }

        /// <summary>
        /// Looks up an initializer for this model using the plot area plugins and the plugin
        /// collection. When none is found, nothing is initialized.
        /// </summary>
        public void Init(IPlotView2 release)
        {
            List<IPluginConfig> plugins = release._getDefinition()._plotAreaOption.plugins;
            PluginCollection store = release._getDefinition()._pluginCollection;
            ILegendInitializer initializer = LegendInitializerBuilders._buildInLegnedInitializerBuilders()._findLegendInitializer(this, plugins, store);
            if ((object)initializer != null)
            {
                initializer.Init(release);
            }
        }

        /// <summary>
        /// Prefers the first descriptor's plot color iterator and falls back to the plot view's
        /// shared iterator when that one is null.
        /// </summary>
        public IColorIterator _getColorIterator(IPlotView2 release)
        {
            IColorIterator iterator = ArrayExtensions.Get(_definitions, 0)._getPlotDefinition()._getColorIterator();
            if (iterator == null)
            {
                iterator = release._colorIterator;
            }
            return iterator;
        }

        /// <summary>
        /// Answers with this model only for the matching resource type and only while
        /// LegendTypeChecker reports a Normal legend type.
        /// </summary>
        public IInterfaceQuery queryInterface(string type)
        {
            if (type == TextResources.DecodeText("", 59245) && LegendTypeChecker._isType(this, GrapeCity.DataVisualization.Options.LegendType.Normal))
            {
                return this;
            }
            return null;
        }
    }
}
