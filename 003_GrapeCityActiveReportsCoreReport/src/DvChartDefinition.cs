/*
 * Gathers what a chart view needs from one chart spec: its config and plots, the data sources, the
 * plugins, and an image provider backed by a pending-resource pool. The constructor fills these
 * through the private property setters, and _createView hands this definition to the supplied
 * selector or builds a default ChartPlotView. The palette, value-color and symbol providers are
 * not built up front. Each is created on its first request and then cached in its field. The
 * symbol provider reads the image provider and the config's shapes, so it relies on the
 * constructor having run.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DvChartDefinition : IDvDefinition, IChartPluginHost, IPaletteColorProviderHost, IValueColorProviderHost, ISymbolDefinitionProviderHost
	{
		private readonly IDataSourceCollection dataSources;
		private ISymbolDefinitionProvider symbolDefinitionProvider;
		private IPaletteColorProvider paletteColorProvider;
		private IValueColorProvider valueColorProvider;
		protected readonly IChartViewSelector<IDvDefinition> viewFactory;
		private IChartConfig dvConfigOption;
		private List<PlotOption2> plotOptions;
		private IWaitable asyncResourcePool;
		private PluginCollection pluginCollection;
		private IImageProvider imageProvider;
		public DvChartDefinition(IChartSpec spec, IDataSourceCollection dataSourceCollection, PluginCollection plugins, IImageInfoBuilder imageInfoBuilder, IChartViewSelector<IDvDefinition> viewSelector)
		{
			_dvConfigOption = spec.config;
			_plotOptions = spec.plots;
			dataSources = dataSourceCollection;
			_pluginCollection = plugins;
			// A null imageInfoBuilder falls back to the shared static builder, so callers may pass
			// null here.
			IImageInfoBuilder builder = imageInfoBuilder != null ? imageInfoBuilder : ImageInfoBuilder._imageInfoBuilder;
			// The pool must exist before the image provider, because the provider is constructed
			// around it; the same pool is also exposed through _asyncResourcePool.
			_asyncResourcePool = CreateResourcePool();
			_imageProvider = CreateImageProvider(builder, _asyncResourcePool);
			viewFactory = viewSelector;
		}
		private IImageProvider CreateImageProvider(IImageInfoBuilder builder, IWaitable resourcePool)
		{
			return new ImageInfoProvider(builder, resourcePool);
		}
		private IWaitable CreateResourcePool()
		{
			return new PendingLoader();
		}
		private ISymbolDefinitionProvider CreateSymbolDefinitionProvider(PluginCollection plugins)
		{
			var configs = new List<IPluginConfig>();
			// The built-in symbol definition builders are resolved against the given plugins with
			// an empty config list.
			var definitions = SymbolBuilderPlugin._defaultBuildinSymbolDefinitionBuilders()._symbolDefinitions(configs, plugins);
			return new SymbolDefinitionRegistry(_dvConfigOption.shapes, definitions, _imageProvider);
		}
		private IPaletteColorProvider CreatePaletteColorProvider(List<PaletteColor> palette)
		{
			return new ColorOptionsProvider(palette);
		}
		private IValueColorProvider CreateValueColorProvider(List<PaletteColor> palette)
		{
			return new ColorWithValueProvider(null, palette);
		}
		public IChartConfig _dvConfigOption
		{
			get
			{
				return dvConfigOption;
			}
			private set
			{
				dvConfigOption = value;
			}
		}
		public List<PlotOption2> _plotOptions
		{
			get
			{
				return plotOptions;
			}
			private set
			{
				plotOptions = value;
			}
		}
		public IWaitable _asyncResourcePool
		{
			get
			{
				return asyncResourcePool;
			}
			private set
			{
				asyncResourcePool = value;
			}
		}
		public IChartView _createView()
		{
			// viewFactory is a delegate; when one was supplied it chooses the view, otherwise a
			// ChartPlotView is built with its other two arguments null.
			if (viewFactory != null)
				return viewFactory(this);
			return new ChartPlotView(this, null, null);
		}
		public ISchema _findDataSchema(string name)
		{
			return dataSources._dataSource(name)._schema;
		}
		public PluginCollection _pluginCollection
		{
			get
			{
				return pluginCollection;
			}
			private set
			{
				pluginCollection = value;
			}
		}
		public IImageProvider _imageProvider
		{
			get
			{
				return imageProvider;
			}
			private set
			{
				imageProvider = value;
			}
		}
		public IPaletteColorProvider _getPaletteColorProvider()
		{
			// Built from the config palette on the first call only; later calls return the same
			// instance.
			if (paletteColorProvider == null)
			{
				paletteColorProvider = CreatePaletteColorProvider(_dvConfigOption.palette);
			}
			return paletteColorProvider;
		}
		public IValueColorProvider _getValueColorProvider()
		{
			if (valueColorProvider == null)
			{
				valueColorProvider = CreateValueColorProvider(_dvConfigOption.palette);
			}
			return valueColorProvider;
		}
		public ISymbolDefinitionProvider _getSymbolDefinitionProvider()
		{
			// Created lazily with the config shapes and _imageProvider, both set once the
			// constructor has finished.
			if (symbolDefinitionProvider == null)
			{
				symbolDefinitionProvider = CreateSymbolDefinitionProvider(_pluginCollection);
			}
			return symbolDefinitionProvider;
		}
	}
}
