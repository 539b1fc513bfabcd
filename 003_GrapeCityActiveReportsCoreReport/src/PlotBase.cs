/*
 * Holds the shared setup of a chart plot and serves it to legend, symbol and color consumers. The
 * constructor fills almost all state in a fixed order: schema and config first, then palette and
 * value color providers, the legend symbol builder and legend adopter, encodings, the optional
 * point layout, the color iterator, the hover policy and finally the symbol provider list.
 * Overlay, data label and default style objects are built lazily on first request and cached
 * afterwards. Legend traversal walks the encodings' legend definitions and then legend-hosting
 * overlays, and several getters pass the question on to the owning plot definition.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal abstract class PlotBase<TPlotDefinition, TEncodings> : ChartElement<TPlotDefinition>, IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost where TPlotDefinition : IPlotDefinition where TEncodings : IEncodingsDefinition2
  {
    /// <summary>
    /// Null when the config palette is missing or yields no color options; _getPaletteColorProvider
    /// then falls back to the owner's provider.
    /// </summary>
    private IPaletteColorProvider paletteColorProvider;
    /// <summary>
    /// Not assigned by the constructor; stays null until set through coordinateSystemDefinition.
    /// </summary>
    private ICoordinateSystemDefinition coordinateSystem;
    /// <summary>
    /// Cache for _overlayDefinitions; null means it has not been built yet.
    /// </summary>
    private List<IOverlayDefinition> overlayDefinitions;
    /// <summary>
    /// Cache for _dataLabelDefinitions; null means it has not been built yet.
    /// </summary>
    private List<IDataLabelDefinition> dataLabelDefinitions;
    /// <summary>
    /// Cache for GetDefaultSymbolDefinitionProvider, built once on the first call.
    /// </summary>
    private ISymbolDefinitionProvider symbolDefinitionProvider;
    private List<ISymbolDefinitionProvider> symbolDefinitionProviders;
    private IStyle2 defaultStyle;
    private IColorIterator colorIterator;
    private TEncodings encodingsDefinition;
    private ILegendSymbolViewBuilder legendSymbolViewBuilder;
    private ILegendAdopter legendAdopter;
    private PlotConfigOption plotConfigOption;
    private ISchema dataSchema;
    private IPlotDataBuilder plotDataBuilder;
    private IPlotViewBuilder plotViewBuilder;
    private IVisualOrderPolicy hoverBehaviorPolicy;
    private PlotOption2 plotOption;
    private List<IAxis2> axisOptions;
    private IChartModel pointLayoutListDefinition;
    private IValueColorProvider valueColorProvider;

    protected abstract TEncodings CreateEncodingsDefinition();

    public abstract string _getDataModelType();

    public abstract string _getCoordinateSystemType();

    public PlotBase(TPlotDefinition definition, ISchema schema, PlotOption2 option, IPlotViewBuilder viewBuilder, IPlotDataBuilder dataBuilder, IEncodingsDefinitionBuilder<TEncodings> encodingsBuilder, ILegendSymbolViewBuilder symbolViewBuilder, ILegendAdopter defaultLegendAdopter) : base(definition)
    {
      this._dataSchema = schema;
      // Starts empty; nothing in this class adds to it.
      this._axisOptions = new List<IAxis2>();
      this._plotConfigOption = option.config;
      this._plotDataBuilder = dataBuilder;
      this._plotViewBuilder = viewBuilder;
      // Null for a missing or empty palette, see BuildPaletteColorProvider.
      this.paletteColorProvider = this.BuildPaletteColorProvider(option.config.palette);
      // Palette entries that carry values win; otherwise the definition's own value color provider
      // is kept as is, which may itself be null.
      this._valueColorProvider = this.BuildValueColorProvider(definition._getValueColorProvider(), option.config.palette);
      this._plotOption = option;
      // With no builder supplied, a DefaultLegendSymbolViewBuilder is created with the flags false
      // and true.
      this._legendSymbolViewBuilder = symbolViewBuilder != null ? symbolViewBuilder : new DefaultLegendSymbolViewBuilder(false, true);
      // A legend adopter resolved from the plot area's plugins takes precedence; the constructor
      // argument is used only when the registry returns null.
      ILegendAdopter adopter = LegendAdopterRegistry._defaultBuilders()._legendAdopters(this, definition._getPlotAreaOption().plugins, definition._pluginCollection);
      this._legendAdopter = adopter != null ? adopter : defaultLegendAdopter;
      // Encodings from the options go through the supplied builder, which also receives this plot;
      // without option encodings the subclass supplies a default through
      // CreateEncodingsDefinition.
      this._encodingsDefinition = option.encodings != null ? encodingsBuilder._buildEncodingsDefinition(this, option.encodings) : this.CreateEncodingsDefinition();
      // A point layout exists only when the options carry points; otherwise
      // _pointLayoutListDefinition stays null.
      if (option.points != null)
        this._pointLayoutListDefinition = new PointLayoutListBuilder((IPlotDefinition) definition, option.points.plots, option.points.config.axes);
      // Must follow the palette provider assignment above, since the iterator wraps that provider;
      // with no palette the iterator is null.
      this.colorIterator = this.CreateColorIterator(this.paletteColorProvider);
      // Reads _plotConfigOption.plugins, so the config has to be assigned before this line.
      this._hoverBehaviorPolicy = HoverBehaviorPolicyRegistry._defaultBuildInHoverBehaviorPolicyPlugins()._hoverBehaviorPolicy(this, this._plotConfigOption.plugins, this._pluginCollection);
      // Runs last because building the symbol providers reads _plotConfigOption.shapes and the
      // owner's symbol provider.
      this.symbolDefinitionProviders = this.BuildSymbolDefinitionProviders();
    }

    public TEncodings _encodingsDefinition
    {
      get
      {
        return this.encodingsDefinition;
      }
      private set
      {
        this.encodingsDefinition = value;
      }
    }

    public ILegendSymbolViewBuilder _legendSymbolViewBuilder
    {
      get
      {
        return this.legendSymbolViewBuilder;
      }
      private set
      {
        this.legendSymbolViewBuilder = value;
      }
    }

    public ILegendAdopter _legendAdopter
    {
      get
      {
        return this.legendAdopter;
      }
      private set
      {
        this.legendAdopter = value;
      }
    }

    /// <summary>
    /// Overridable availability check; the base plot always reports itself available.
    /// </summary>
    public virtual bool _isAvailable()
    {
      return true;
    }

    /// <summary>
    /// Returns three providers in this order: the cached default registry (config shapes plus owner
    /// and built-in symbols), the owner's own provider, and a registry of built-in symbols only
    /// with no shape config.
    /// </summary>
    private List<ISymbolDefinitionProvider> BuildSymbolDefinitionProviders()
    {
      List<ISymbolDefinitionProvider> providers = new List<ISymbolDefinitionProvider>();
      ArrayExtensions.Push<ISymbolDefinitionProvider>(providers, new ISymbolDefinitionProvider[1]
      {
        this.GetDefaultSymbolDefinitionProvider()
      });
      TPlotDefinition plotDefinition = this.owner;
      ArrayExtensions.Push<ISymbolDefinitionProvider>(providers, new ISymbolDefinitionProvider[1]
      {
        plotDefinition._getSymbolDefinitionProvider()
      });
      // An empty plugin config list is passed, so the built-in symbol builders are asked with no
      // per-plot plugin settings.
      List<IPluginConfig> plugins = new List<IPluginConfig>();
      List<ISymbolDefinition> builtInDefinitions = SymbolBuilderPlugin._defaultBuildinSymbolDefinitionBuilders()._symbolDefinitions(plugins, this._pluginCollection);
      SymbolDefinitionRegistry registry = new SymbolDefinitionRegistry(null, builtInDefinitions, this._imageProvider);
      ArrayExtensions.Push<ISymbolDefinitionProvider>(providers, new ISymbolDefinitionProvider[1]
      {
        registry
      });
      return providers;
    }

    public IColorIterator _getColorIterator()
    {
      return this.colorIterator;
    }

    /// <summary>
    /// Built once with every style argument left empty and reused on later calls.
    /// </summary>
    public IStyle2 _defaultStyle()
    {
      if (this.defaultStyle == null)
        this.defaultStyle = StyleBuilder._buildStyle(new double?(), null, new double?(), null, new double?(), null, new bool?());
      return this.defaultStyle;
    }

    protected IColorIterator CreateColorIterator(IPaletteColorProvider provider)
    {
      if (provider != null)
        return new ColorIteratorImpl(provider);
      return null;
    }

    /// <summary>
    /// A palette that is present but produces no color options is treated like a missing one, so
    /// callers only ever see null or a provider with at least one color option.
    /// </summary>
    protected IPaletteColorProvider BuildPaletteColorProvider(List<PaletteColor> palette)
    {
      if (palette != null)
      {
        ColorOptionsProvider provider = new ColorOptionsProvider(palette);
        if (provider._colorOptions.Count > 0)
          return provider;
      }
      return null;
    }

    /// <summary>
    /// Mirrors BuildPaletteColorProvider but returns the fallback instead of null, so an unusable
    /// palette leaves the definition's provider in place.
    /// </summary>
    protected IValueColorProvider BuildValueColorProvider(IValueColorProvider fallback, List<PaletteColor> palette)
    {
      if (palette != null)
      {
        ColorWithValueProvider provider = new ColorWithValueProvider(fallback, palette);
        if (provider._colorWithValueOptions.Count > 0)
          return provider;
      }
      return fallback;
    }

    /// <summary>
    /// Builds one overlay per condition option through the overlay registry, keeping option order
    /// and skipping options for which no builder produced a definition; options must be non-null
    /// because it is enumerated directly.
    /// </summary>
    protected virtual List<IOverlayDefinition> BuildOverlayDefinitions(List<ConditionOption> options, List<IPluginConfig> plugins, PluginCollection pluginCollection)
    {
      List<IOverlayDefinition> list = new List<IOverlayDefinition>();
      using (List<ConditionOption>.Enumerator enumerator = options.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          ConditionOption current = enumerator.Current;
          IOverlayDefinition definition = OverlayBuilders._builders()._overlayDefinition(this, current, plugins, pluginCollection);
          if (definition != null)
          {
            ArrayExtensions.Push<IOverlayDefinition>(list, new IOverlayDefinition[1]
            {
              definition
            });
          }
        }
      }
      return list;
    }

    /// <summary>
    /// Keeps at most one data label definition per scope, with the first match winning, and adds an
    /// empty-scope definition when none came from the options and a builder can supply one.
    /// </summary>
    protected virtual List<IDataLabelDefinition> BuildDataLabelDefinitions(List<DataLabelOptions2> options, List<IPluginConfig> plugins, PluginCollection pluginCollection)
    {
      List<IDataLabelDefinition> definitions = new List<IDataLabelDefinition>();
      // Scopes already taken, used to reject duplicates.
      List<string> scopes = new List<string>();
      using (List<DataLabelOptions2>.Enumerator enumerator = options.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          DataLabelOptions2 current = enumerator.Current;
          IDataLabelDefinition definition = DataLabelBuilders._builders()._dataLabelDefinition(this, current, plugins, pluginCollection);
          // A definition is kept only if its resolved scope still equals the requested one and
          // that scope is new. Example: scopes "a", "a", "" give two definitions, the second "a"
          // is dropped, and no default is added afterwards.
          if (definition != null && current.scope == definition._getDataLabelOption().scope && ArrayExtensions.indexOf<string>(scopes, definition._getDataLabelOption().scope) == -1)
          {
            ArrayExtensions.Push<IDataLabelDefinition>(definitions, new IDataLabelDefinition[1]
            {
              definition
            });
            ArrayExtensions.Push<string>(scopes, new string[1]
            {
              definition._getDataLabelOption().scope
            });
          }
        }
      }
      // When no option produced an empty-scope definition, one is requested with a default option
      // and added under the same checks.
      if (ArrayExtensions.indexOf<string>(scopes, "") == -1)
      {
        // Default option with no value and no flag set; its scope is forced to empty on the next
        // line.
        DataLabelOption2 defaultOption = new DataLabelOption2(new System.Nullable<JsonElement>(), new System.Nullable<bool>());
        defaultOption.scope = "";
        IDataLabelDefinition definition = DataLabelBuilders._builders()._dataLabelDefinition(this, defaultOption, plugins, pluginCollection);
        if (definition != null && defaultOption.scope == definition._getDataLabelOption().scope && ArrayExtensions.indexOf<string>(scopes, definition._getDataLabelOption().scope) == -1)
        {
          ArrayExtensions.Push<IDataLabelDefinition>(definitions, new IDataLabelDefinition[1]
          {
            definition
          });
          ArrayExtensions.Push<string>(scopes, new string[1]
          {
            definition._getDataLabelOption().scope
          });
        }
      }
      return definitions;
    }

    public PlotConfigOption _plotConfigOption
    {
      get
      {
        return this.plotConfigOption;
      }
      private set
      {
        this.plotConfigOption = value;
      }
    }

    public ISchema _dataSchema
    {
      get
      {
        return this.dataSchema;
      }
      private set
      {
        this.dataSchema = value;
      }
    }

    public IPlotDataBuilder _plotDataBuilder
    {
      get
      {
        return this.plotDataBuilder;
      }
      private set
      {
        this.plotDataBuilder = value;
      }
    }

    public IPlotViewBuilder _plotViewBuilder
    {
      get
      {
        return this.plotViewBuilder;
      }
      private set
      {
        this.plotViewBuilder = value;
      }
    }

    public IVisualOrderPolicy _hoverBehaviorPolicy
    {
      get
      {
        return this.hoverBehaviorPolicy;
      }
      private set
      {
        this.hoverBehaviorPolicy = value;
      }
    }

    /// <summary>
    /// The owner is the plot definition passed to the constructor, exposed here as the layout
    /// definition.
    /// </summary>
    public IPlotDefinition _getLayoutDefinition()
    {
      return (IPlotDefinition) this.owner;
    }

    /// <summary>
    /// Overridable; by default the type string comes straight from the plot options.
    /// </summary>
    public virtual string _getType()
    {
      return this._plotOption.type;
    }

    public IEncodingsDefinition2 _getEncodingsDefinition()
    {
      return (IEncodingsDefinition2) this._encodingsDefinition;
    }

    /// <summary>
    /// Built on the first call from the config overlays and cached; later calls return the same
    /// list even if the config changes.
    /// </summary>
    public List<IOverlayDefinition> _overlayDefinitions()
    {
      if (this.overlayDefinitions == null)
        this.overlayDefinitions = this.BuildOverlayDefinitions(this._plotConfigOption.overlays, this._plotConfigOption.plugins, this._pluginCollection);
      return this.overlayDefinitions;
    }

    /// <summary>
    /// Lazily built from the config text options and cached, like _overlayDefinitions.
    /// </summary>
    public List<IDataLabelDefinition> _dataLabelDefinitions()
    {
      if (this.dataLabelDefinitions == null)
        this.dataLabelDefinitions = this.BuildDataLabelDefinitions(this._plotConfigOption.text, this._plotConfigOption.plugins, this._pluginCollection);
      return this.dataLabelDefinitions;
    }

    public List<ISymbolDefinitionProvider> _getSymbolDefinitionProviderList()
    {
      return this.symbolDefinitionProviders;
    }

    /// <summary>
    /// Calls the callback in a fixed order: color, size, shape, background color, lightness, then
    /// each overlay that hosts a legend. Absent encodings are skipped, and the call builds the
    /// overlay cache if it has not been built yet.
    /// </summary>
    public void _traverseLegendDefinition(LayoutCallback<ILegendDescriptor> a)
    {
      ILegendDefinition colorDefinition = this._encodingsDefinition._getColorEncodingDefinition();
      // The color legend is also skipped when its visual type holds the default value of its type.
      if (colorDefinition != null && colorDefinition._legendVisualType != default)
        a(colorDefinition);
      ILegendDefinition sizeDefinition = this._encodingsDefinition._getSizeEncodingDefinition();
      if (sizeDefinition != null)
        a(sizeDefinition);
      ILegendDefinition shapeDefinition = this._encodingsDefinition._getShapeEncodingDefinition();
      if (shapeDefinition != null)
        a(shapeDefinition);
      ILegendDefinition backgroundColorDefinition = this._encodingsDefinition._getBackgroundColorEncodingDefinition();
      if (backgroundColorDefinition != null)
        a(backgroundColorDefinition);
      ILegendDefinition lightnessDefinition = this._encodingsDefinition._getLightnessEncodingDefinition();
      if (lightnessDefinition != null)
        a(lightnessDefinition);
      using (List<IOverlayDefinition>.Enumerator enumerator = this._overlayDefinitions().GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          IOverlayDefinition current = enumerator.Current;
          // Only overlays implementing ILegendOverlayHost contribute; their legend overlay
          // definition is passed on as is.
          if (current is ILegendOverlayHost)
          {
            ILegendOverlayHost host = current as ILegendOverlayHost;
            a(host._legendOverlayDefinition);
          }
        }
      }
    }

    public PlotOption2 _plotOption
    {
      get
      {
        return this.plotOption;
      }
      private set
      {
        this.plotOption = value;
      }
    }

    /// <summary>
    /// Unlike the other properties this one has a public setter and no constructor assignment.
    /// </summary>
    public ICoordinateSystemDefinition coordinateSystemDefinition
    {
      get
      {
        return this.coordinateSystem;
      }
      set
      {
        this.coordinateSystem = value;
      }
    }

    public List<IAxis2> _axisOptions
    {
      get
      {
        return this.axisOptions;
      }
      private set
      {
        this.axisOptions = value;
      }
    }

    public IChartModel _pointLayoutListDefinition
    {
      get
      {
        return this.pointLayoutListDefinition;
      }
      private set
      {
        this.pointLayoutListDefinition = value;
      }
    }

    public IValueColorProvider _valueColorProvider
    {
      get
      {
        return this.valueColorProvider;
      }
      private set
      {
        this.valueColorProvider = value;
      }
    }

    /// <summary>
    /// Built on the first call and cached. Definitions are concatenated as the owner's symbol
    /// definitions, then its data-bound symbol definitions, then the built-in ones, and the
    /// registry also receives the config shapes.
    /// </summary>
    private ISymbolDefinitionProvider GetDefaultSymbolDefinitionProvider()
    {
      if (this.symbolDefinitionProvider == null)
      {
        List<IPluginConfig> plugins = new List<IPluginConfig>();
        List<ISymbolDefinition> builtInDefinitions = SymbolBuilderPlugin._defaultBuildinSymbolDefinitionBuilders()._symbolDefinitions(plugins, this._pluginCollection);
        TPlotDefinition plotDefinition = this.owner;
        List<ISymbolDefinition> symbolDefinitions = plotDefinition._getSymbolDefinitionProvider().symbolDefinitions;
        plotDefinition = this.owner;
        List<ISymbolDefinition> allDefinitions = ArrayExtensions.concat<ISymbolDefinition>(ArrayExtensions.concat<ISymbolDefinition>(symbolDefinitions, ArrayExtensions.asArray<ISymbolDefinition>(plotDefinition._getSymbolDefinitionProvider().symbolWithDataDefinitions)), builtInDefinitions);
        this.symbolDefinitionProvider = new SymbolDefinitionRegistry(this._plotConfigOption.shapes, allDefinitions, this._imageProvider);
      }
      return this.symbolDefinitionProvider;
    }

    /// <summary>
    /// Delegates to the owning plot definition, as do the next two getters.
    /// </summary>
    public IChartConfig _getDvConfigOption()
    {
      TPlotDefinition plotDefinition = this.owner;
      return plotDefinition._getDvConfigOption();
    }

    public PlotAreaOption _getPlotAreaOption()
    {
      TPlotDefinition plotDefinition = this.owner;
      return plotDefinition._getPlotAreaOption();
    }

    public ILegendOptionPicker _getLegendOptionPickPolicy()
    {
      TPlotDefinition plotDefinition = this.owner;
      return plotDefinition._getLegendOptionPickPolicy();
    }

    /// <summary>
    /// A usable palette from this plot's config overrides the owner's provider; otherwise the owner
    /// answers.
    /// </summary>
    public IPaletteColorProvider _getPaletteColorProvider()
    {
      if (this.paletteColorProvider != null)
        return this.paletteColorProvider;
      TPlotDefinition plotDefinition = this.owner;
      return plotDefinition._getPaletteColorProvider();
    }
  }
}
