/*
 * Builds a chart view from a chart spec and a viewport, then drives layout, rendering and hit
 * testing through that view. The constructor first turns the spec's data columns into data sources
 * and applies the spec's transforms. It then builds a definition, using the built-in builders or a
 * chart definition fallback, and creates the view from it. Data is loaded into the view lazily and
 * only once, on the first Model read or Layout call. Layout and Render each wrap their work in
 * beginRender/endRender on one renderer surface that is created on first use and reused
 * afterwards. Disposing releases the view and clears the field, so later calls skip all view work.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// a chart instance runs on a rendering core.
    /// </summary>
    [ToolboxItem(false)]
    internal class ChartLayoutEngine : Component
    {
        /// <summary>
        /// Runs once per type before the first instance is built, so default plugins are registered
        /// before any definition or view is created.
        /// </summary>
        static ChartLayoutEngine()
        {
            DefaultPluginRegistrar.Register();
        }

        public ChartLayoutEngine(
            IChartSpec definition,
            ISize viewport,
            IRenderer2 renderEngine,
            PluginCollection pluginCollection = null,
            IImageInfoBuilder imageInfoBuilder = null)
        {
            _definitionOption = definition;
            _viewport = viewport;
            _renderEngine = renderEngine;
            _pluginCollection = pluginCollection;

            // The data sources are built before the definition because CreateDefinition takes
            // them, and PrepareData later loads these same sources into the view.
            _dataSources = CreateDataSources(_definitionOption, pluginCollection);
            var definitionBuilt = CreateDefinition(definition, _dataSources, imageInfoBuilder, new List<IPluginConfig>(), _pluginCollection);

            _view = definitionBuilt._createView();
        }

        private IDvDefinition CreateDefinition(IChartSpec definition, IDataSourceCollection dataSources, IImageInfoBuilder imageInfoBuilder, List<IPluginConfig> plugins, PluginCollection pluginCollection)
        {
            IDvDefinition result;
            // The built-in builders are tried first with a fresh, empty plugin config list; only a
            // null result falls through to the chart definition below.
            result = DvDefinitionBuilders._buildInDvDefinitionBuilders()._dvDefinition(
                definition,
                dataSources,
                imageInfoBuilder,
                plugins,
                pluginCollection);
            if (result != null)
            {
                return result;
            }
            else
            {
                // Fallback definition whose factory wraps each created view element in a chart
                // control host with no extra arguments.
                return new DvChartDefinition(definition, dataSources, pluginCollection, imageInfoBuilder, (dv) => new ChartControlHost(dv, null, null));
            }
        }

        public IChartLayout Model
        {
            get
            {
                // Reading Model triggers data preparation, so the returned layout already has data
                // loaded; the result is null when there is no view or the view is not an
                // IChartLayout.
                PrepareData();
                return _view != null ? _view as IChartLayout : null;
            }
        }

        public IRenderer2 RenderEngine
        {
            get { return _renderEngine; }
        }

        public void Paint()
        {
            // Layout runs first because it prepares the data and sizes the view; Render on its own
            // does not call PrepareData.
            Layout();
            Render();
        }

        public void Layout()
        {
            PrepareData();

            if (_renderEngine != null)
            {
                // The same cached surface is used by Layout and Render, and its viewport size is
                // set again inside each begin/end pair.
                var renderer = GetRenderer();
                renderer.beginRender();
                {
                    renderer.setViewportSize(_viewport.width, _viewport.height);

                    if (_view != null)
                    {
                        // Lays the view out over the whole viewport, starting at the origin, with
                        // a fresh element state.
                        _view._layout(renderer, new Rectangle(0, 0, _viewport.width, _viewport.height), new ChartElementState());
                    }
                }
                renderer.endRender();
            }
        }

        public void Render()
        {
            if (_renderEngine != null)
            {
                var renderer = GetRenderer();
                renderer.beginRender();
                {
                    renderer.setViewportSize(_viewport.width, _viewport.height);
                    if (_view != null)
                    {
                        _view._render(renderer, new ChartElementState());
                    }
                }
                renderer.endRender();
            }
        }

        public PlotElementInfo HitTest(IPoint point, IPredicate<PlotElementInfo> filter = null)
        {
            if (_view != null)
            {
                // The 0 argument and the optional filter go straight to the view; without a view,
                // as after Dispose, the result is null.
                return _view._hitTest(point, 0, filter);
            }

            return null;
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Only an explicit dispose releases the view; after this, Model returns null and
            // Layout, Render and HitTest do no view work.
            if (disposing)
            {
                if (_view != null)
                {
                    _view.dispose();
                }

                _view = null;
            }
        }
        #endregion

        /// <summary>
        /// Each spec data column becomes one source of dictionary items with a schema built from
        /// those items and the column. A null definition yields an empty collection with no
        /// transforms applied.
        /// </summary>
        private IDataSourceCollection CreateDataSources(IChartSpec definition, PluginCollection pluginCollection)
        {
            var dataSources = new DataSourceCollection();
            var schemaBuilder = new DataSchemaBuilder();
            if (definition != null)
            {
                foreach (var column in definition.data)
                {
                    var items = ToDictionaries(column.values);
                    var schema = schemaBuilder._buildDataSchema(items, column, pluginCollection);
                    IDataSource dataSource = new ItemsSourceCollection(items, null, schema);
                    dataSources.AddDataSource(dataSource);
                }

                List<DataDefinition> transforms = definition.transform;
                var plugins = new List<IPluginConfig>();
                // Transforms run only after every column's source has been added, so a transform
                // can refer to any of them.
                DataSourceTransforms._defaultBuildInDataSourceTransforms()._transformDataSources(dataSources, transforms, plugins, null);
            }

            return dataSources;
        }

        /// <summary>
        /// Flattens each value object into a dictionary of property name to value, keeping input
        /// order; an empty list gives an empty result, and a repeated property name keeps the last
        /// value read.
        /// </summary>
        private List<object> ToDictionaries(List<object> values)
        {
            var result = new List<object>();
            foreach (var m in values)
            {
                var dictionary = new Dictionary<string, object>();
                foreach (var p in EnumHelpers.properties(m, true, true, true, false, false))
                {
                    dictionary[p] = EnumHelpers.getPropertyValue(m, p);
                }

                ArrayExtensions.Push(result, new object[] { dictionary });
            }

            return result;
        }

        #region fields
        private IChartView _view;
        private IDataSourceCollection _dataSources;
        private PluginCollection _pluginCollection;
        /// <summary>
        /// Set once PrepareData has loaded data into the view and never reset, so data is prepared
        /// at most once per instance.
        /// </summary>
        private bool _dataPrepared;
        private readonly IRenderer2 _renderEngine;
        private readonly ISize _viewport;
        private readonly IChartSpec _definitionOption;
        /// <summary>
        /// Lazily created by GetRenderer; null until the first Layout or Render that has a render
        /// engine.
        /// </summary>
        private IRenderSurface _commands;
        #endregion  fields

        private IRenderSurface GetRenderer()
        {
            // Built on the first call with the plugins from the view's definition config; later
            // calls return the same surface even if that config changes.
            if (_commands == null)
            {
                _commands = new StyledRenderer(_renderEngine, null, _view._getDefinition()._dvConfigOption.plugins, _pluginCollection);
            }
            return _commands;
        }

        #region DataPreparation

        /// <summary>
        /// Do data preparation once to avoid doing that multiple times.
        /// </summary>
        private void PrepareData()
        {
            if (_view != null)
            {
                if (!_dataPrepared)
                {
                    // Sources are loaded into the view before its data layout runs; the flag is
                    // set only after both calls return.
                    _view._loadDataSources(_dataSources);
                    _view._layoutData();

                    _dataPrepared = true;
                }
            }
        }
        #endregion DataPreparation
    }
}
