/*
 * Six plugins here share one pattern: each turns a chart option into a TrendlineOverlay for a plot
 * definition, provided the plot is an area, line, bar or pie chart model. _buildOverlayDefinition
 * either wraps an already typed option directly or, for a generic ConditionOption whose type
 * string matches the plugin's decoded key, builds a typed settings object from rdl.option() and an
 * optional strict mode flag; anything else yields null. queryInterface answers for two decoded
 * identifiers per plugin, and each class keeps one shared instance in _defaultPlugin. The classes
 * hold no mutable state and never call each other.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Plugin that builds trendline overlay definitions from regression trendline options.
    /// </summary>
    internal class BarOverlayPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// Name and Type receive the same literal, and priority comes from
        /// ChartDataLoader.GetDoubleValue(0); all three setters are private, so only code inside
        /// the class can change them afterwards.
        /// </summary>
        public BarOverlayPlugin()
        {
            Name = "DBoundary";
            Type = "DBoundary";
            priority = ChartDataLoader.GetDoubleValue(0);
        }

        /// <inheritdoc/>
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 def, IChartOption rdl, IPluginConfig cookie)
        {
            // The plot-model gate runs before any option check, so a null def or any other plot
            // model returns null without the option being inspected; a null rdl fails every is
            // test below and also ends at the null return.
            if (def is IAreaChartModel || def is ILineChartModel || def is IBarChartModel || def is IPieChartModel)
            {
                // The typed check comes first, so an option that is both an IRegressionTrendline
                // and a ConditionOption is wrapped as is and never reaches the string comparison.
                if (rdl is IRegressionTrendline)
                {
                    var trendline = rdl as IRegressionTrendline;
                    return new TrendlineOverlay(def, trendline);
                }
                else if (rdl is ConditionOption && (rdl as ConditionOption).type == TextResources.DecodeText("", 57694))
                {
                    // Generic branch: the option's type string must equal the decoded key exactly,
                    // since string == is ordinal and case-sensitive, and the overlay gets a new
                    // TrendlineSettings built from the option's payload rather than the option
                    // itself.
                    var element = rdl as ConditionOption;
                    // The as cast yields null when the element does not implement
                    // IStrictModeOption, and ?. then makes strictMode null instead of throwing, so
                    // the settings object can receive null for the flag.
                    var strictMode = (element as IStrictModeOption)?._strictMode;
                    return new TrendlineOverlay(def, new TrendlineSettings(rdl.option(), strictMode));
                }
            }

            // Null means this plugin does not handle the combination, so the caller gets no
            // overlay rather than an exception.
            return null;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        /// <summary>
        /// Returns the plugin itself for either of two decoded interface identifiers, compared
        /// ordinally; any other identifier gives null, so a caller can test support by checking the
        /// result.
        /// </summary>
        public IInterfaceQuery queryInterface(string iid)
        {
            if (iid == TextResources.DecodeText("", 60603) || iid == TextResources.DecodeText("", 58405))
                return this;

            return null;
        }

        /// <summary>
        /// Created once during type initialization; every reader of this field gets the same
        /// instance.
        /// </summary>
        public static readonly BarOverlayPlugin _defaultPlugin = new BarOverlayPlugin();
    }

    /// <summary>
    /// Plugin that builds trendline overlay definitions from polynomial trend options.
    /// </summary>
    internal class LineOverlayPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// Same construction as the regression plugin, with a different literal for Name and Type.
        /// </summary>
        public LineOverlayPlugin()
        {
            Name = "DChartArea";
            Type = "DChartArea";
            priority = ChartDataLoader.GetDoubleValue(0);
        }

        /// <inheritdoc/>
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 def, IChartOption rdl, IPluginConfig cookie)
        {
            // Same plot-model gate; past it, only IPolynomialTrend options or ConditionOption
            // entries carrying this plugin's key produce an overlay.
            if (def is IAreaChartModel || def is ILineChartModel || def is IBarChartModel || def is IPieChartModel)
            {
                if (rdl is IPolynomialTrend)
                {
                    var trend = rdl as IPolynomialTrend;
                    return new TrendlineOverlay(def, trend);
                }
                else if (rdl is ConditionOption && (rdl as ConditionOption).type == TextResources.DecodeText("", 62271))
                {
                    var element = rdl as ConditionOption;
                    var strictMode = (element as IStrictModeOption)?._strictMode;
                    // The generic branch wraps the payload in a FourierTrendline together with the
                    // possibly null strict mode flag.
                    return new TrendlineOverlay(def, new FourierTrendline(rdl.option(), strictMode));
                }
            }

            return null;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        /// <summary>
        /// The identifiers here are read through different resource numbers than the key used in
        /// _buildOverlayDefinition.
        /// </summary>
        public IInterfaceQuery queryInterface(string iid)
        {
            if (iid == TextResources.DecodeText("", 58485) || iid == TextResources.DecodeText("", 63224))
                return this;

            return null;
        }

        /// <summary>
        /// Single shared instance, created when the type is initialized.
        /// </summary>
        public static readonly LineOverlayPlugin _defaultPlugin = new LineOverlayPlugin();
    }

    /// <summary>
    /// Plugin that builds trendline overlay definitions from linear forecast options.
    /// </summary>
    internal class PieOverlayPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// Construction differs from the other plugins only in the literal used for Name and Type.
        /// </summary>
        public PieOverlayPlugin()
        {
            Name = "DChartMemberAreaCoordinates";
            Type = "DChartMemberAreaCoordinates";
            priority = ChartDataLoader.GetDoubleValue(0);
        }

        /// <inheritdoc/>
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 def, IChartOption rdl, IPluginConfig cookie)
        {
            if (def is IAreaChartModel || def is ILineChartModel || def is IBarChartModel || def is IPieChartModel)
            {
                if (rdl is LinearForecastOption)
                {
                    var forecast = rdl as LinearForecastOption;
                    // LinearForecastOption is tested as a class, so its subclasses match too,
                    // while an unrelated option type does not.
                    return new TrendlineOverlay(def, forecast);
                }
                else if (rdl is ConditionOption && (rdl as ConditionOption).type == TextResources.DecodeText("", 63705))
                {
                    var element = rdl as ConditionOption;
                    var strictMode = (element as IStrictModeOption)?._strictMode;
                    // A ConditionOption with this key becomes a TrendlineOption2 built from its
                    // payload and strict mode flag.
                    return new TrendlineOverlay(def, new TrendlineOption2(rdl.option(), strictMode));
                }
            }

            return null;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        public IInterfaceQuery queryInterface(string iid)
        {
            // Same two-identifier answer as the other plugins; anything else returns null.
            if (iid == TextResources.DecodeText("", 60771) || iid == TextResources.DecodeText("", 58537))
                return this;

            return null;
        }

        public static readonly PieOverlayPlugin _defaultPlugin = new PieOverlayPlugin();
    }

    /// <summary>
    /// Plugin that builds trendline overlay definitions from quadratic fit options.
    /// </summary>
    internal class AreaOverlayPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// Name and Type again share one literal, and priority is read through
        /// ChartDataLoader.GetDoubleValue(0).
        /// </summary>
        public AreaOverlayPlugin()
        {
            Name = "DChartTitle";
            Type = "DChartTitle";
            priority = ChartDataLoader.GetDoubleValue(0);
        }

        /// <inheritdoc/>
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 def, IChartOption rdl, IPluginConfig cookie)
        {
            if (def is IAreaChartModel || def is ILineChartModel || def is IBarChartModel || def is IPieChartModel)
            {
                if (rdl is QuadraticFitOption)
                {
                    var fit = rdl as QuadraticFitOption;
                    // A QuadraticFitOption is passed to TrendlineOverlay unchanged, together with
                    // the plot definition.
                    return new TrendlineOverlay(def, fit);
                }
                else if (rdl is ConditionOption && (rdl as ConditionOption).type == TextResources.DecodeText("", 62750))
                {
                    var element = rdl as ConditionOption;
                    var strictMode = (element as IStrictModeOption)?._strictMode;
                    // Generic entries with this key are rebuilt as a TrendlineForecastOption from
                    // rdl.option().
                    return new TrendlineOverlay(def, new TrendlineForecastOption(rdl.option(), strictMode));
                }
            }

            return null;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        public IInterfaceQuery queryInterface(string iid)
        {
            // Returns this for either decoded identifier, otherwise null.
            if (iid == TextResources.DecodeText("", 62301) || iid == TextResources.DecodeText("", 60825))
                return this;

            return null;
        }

        public static readonly AreaOverlayPlugin _defaultPlugin = new AreaOverlayPlugin();
    }

    /// <summary>
    /// Plugin that builds trendline overlay definitions from moving average options.
    /// </summary>
    internal class ScatterOverlayPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        public ScatterOverlayPlugin()
        {
            // Unlike the other plugins, Name and Type come from TextResources with the same
            // resource number, so both properties hold whatever that one decoding returns.
            Name = TextResources.DecodeText("", 62384);
            Type = TextResources.DecodeText("", 62384);
            priority = ChartDataLoader.GetDoubleValue(0);
        }

        /// <inheritdoc/>
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 def, IChartOption rdl, IPluginConfig cookie)
        {
            if (def is IAreaChartModel || def is ILineChartModel || def is IBarChartModel || def is IPieChartModel)
            {
                // The pattern binds movingAverage in the test itself, doing the work of the
                // is-then-as pairs in the other plugins with a single type check.
                if (rdl is MovingAverageOption movingAverage)
                {
                    return new TrendlineOverlay(def, movingAverage);
                }
                else if (rdl is ConditionOption element && element.type == TextResources.DecodeText("", 60626))
                {
                    // element is already bound by the pattern; the strict mode lookup still yields
                    // null when the interface is absent.
                    var strictMode = (element as IStrictModeOption)?._strictMode;
                    return new TrendlineOverlay(def, new PeriodOption(rdl.option(), strictMode));
                }
            }

            return null;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        public IInterfaceQuery queryInterface(string iid)
        {
            // Two decoded identifiers make this plugin answer with itself; any other input gives
            // null.
            if (iid == TextResources.DecodeText("", 62104) || iid == TextResources.DecodeText("", 60943))
                return this;

            return null;
        }

        /// <summary>
        /// One shared instance for the whole program, created during type initialization.
        /// </summary>
        public static readonly ScatterOverlayPlugin _defaultPlugin = new ScatterOverlayPlugin();
    }

    /// <summary>
    /// Plugin that builds trendline overlay definitions from band overlay options.
    /// </summary>
    internal class RadarOverlayPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// Construction follows the same pattern, with its own literal for Name and Type.
        /// </summary>
        public RadarOverlayPlugin()
        {
            Name = "DMarker";
            Type = "DMarker";
            priority = ChartDataLoader.GetDoubleValue(0);
        }

        /// <inheritdoc/>
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 def, IChartOption rdl, IPluginConfig cookie)
        {
            // Same four plot models are accepted; band overlay options and keyed ConditionOption
            // entries are the only inputs that produce an overlay.
            if (def is IAreaChartModel || def is ILineChartModel || def is IBarChartModel || def is IPieChartModel)
            {
                if (rdl is IBandOverlayOption)
                {
                    var band = rdl as IBandOverlayOption;
                    return new TrendlineOverlay(def, band);
                }
                else if (rdl is ConditionOption && (rdl as ConditionOption).type == TextResources.DecodeText("", 59802))
                {
                    var element = rdl as ConditionOption;
                    var strictMode = (element as IStrictModeOption)?._strictMode;
                    // The keyed generic branch builds a MovingAverageTrendline from the payload
                    // and the optional strict mode flag.
                    return new TrendlineOverlay(def, new MovingAverageTrendline(rdl.option(), strictMode));
                }
            }

            return null;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        public IInterfaceQuery queryInterface(string iid)
        {
            // Two decoded identifiers, compared ordinally, return this plugin; everything else
            // returns null.
            if (iid == TextResources.DecodeText("", 62858) || iid == TextResources.DecodeText("", 60131))
                return this;

            return null;
        }

        /// <summary>
        /// Created once and shared by every reader of the field.
        /// </summary>
        public static readonly RadarOverlayPlugin _defaultPlugin = new RadarOverlayPlugin();
    }
}
