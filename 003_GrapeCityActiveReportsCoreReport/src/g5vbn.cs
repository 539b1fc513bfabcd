/*
 * Six plugin classes act as chart overlay factories: each accepts only plots that implement
 * IOhlcSeriesDefinition or IHiLoSeriesDefinition, turns a matching chart option into a
 * TrendlineOverlayBuilder, and returns null for everything else. Every factory recognises one
 * option type that it wraps as is, plus a ConditionOption whose type string equals a decoded key,
 * which it first converts into a settings object built from option() and an optional strict-mode
 * flag. Each class answers queryInterface for two decoded names by returning itself, and keeps a
 * shared _defaultPlugin instance created during type initialisation. A partial
 * CoordinateSystemBase adds a fixed coordinate-system type string.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    /// <summary>
    /// Name and Type are set from the same decoded key, so they are equal on every instance;
    /// priority comes from ChartDataLoader.GetDoubleValue(1), the same call and argument used by
    /// the other five plugins.
    /// </summary>
    internal class ValueOverlayPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin {
        /// <summary>
        /// Backing fields for Name, Type and priority; their setters are private and only the
        /// constructor assigns them, so the values do not change after construction.
        /// </summary>
        private string nameField;
        private string typeField;
        private double priorityField;
        public ValueOverlayPlugin() {
            Name = TextResources.DecodeText("", 62816);
            Type = TextResources.DecodeText("", 62816);
            priority = ChartDataLoader.GetDoubleValue(1);
        }
        /// <summary>
        /// The checks run in a fixed order: plot kind first, then the directly wrapped option type,
        /// then the ConditionOption form. For example, a HiLo plot with a CumulativeAverageOption
        /// yields a builder over that option, while the same option on a plot that is neither OHLC
        /// nor HiLo yields null.
        /// </summary>
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 plotDefinition, IChartOption chartOption, IPluginConfig config) {
            // A plot is rejected only when both interface tests fail, so implementing either one
            // is enough; a null plot definition fails both is-tests and returns null here.
            if (!(plotDefinition is IOhlcSeriesDefinition) && !(plotDefinition is IHiLoSeriesDefinition)) {
                return null;
            }
            
            // This test comes before the ConditionOption branch, so an option satisfying both
            // would be wrapped directly and never converted; a null chartOption fails every test
            // and reaches the final null.
            if (chartOption is CumulativeAverageOption) {
                CumulativeAverageOption averageOption = chartOption as CumulativeAverageOption;
                return new TrendlineOverlayBuilder(plotDefinition, averageOption);
            }
            
            if (chartOption is ConditionOption) {
                ConditionOption overlayOption = chartOption as ConditionOption;
                // Only a ConditionOption whose type equals this decoded key is converted; any
                // other type string falls through to the final return null, because there is no
                // else branch.
                if (overlayOption.type == TextResources.DecodeText("", 61701)) {
                    // strictMode stays null when the option does not implement IStrictModeOption,
                    // so the settings object then receives null rather than false.
                    bool? strictMode = null;
                    IStrictModeOption strictOption = overlayOption as IStrictModeOption;
                    if (strictOption != null) {
                        strictMode = strictOption._strictMode;
                    }
                    
                    // option() is called on the original chartOption reference, and its result
                    // plus the strict-mode flag build the settings object that is then wrapped
                    // like the direct case.
                    return new TrendlineOverlayBuilder(plotDefinition, new MovingAverageSettings(chartOption.option(), strictMode));
                }
            }
            
            return null;
        }
        public string Name {
            get {
                return nameField;
            }
            private set {
                nameField = value;
            }
        }
        public string Type {
            get {
                return typeField;
            }
            private set {
                typeField = value;
            }
        }
        public double priority {
            get {
                return priorityField;
            }
            private set {
                priorityField = value;
            }
        }
        /// <summary>
        /// Returns this instance when the requested name equals either of two decoded keys; any
        /// other name yields null, so callers must check the result before using it.
        /// </summary>
        public IInterfaceQuery queryInterface(string interfaceName) {
            if (interfaceName == TextResources.DecodeText("", 60045) || interfaceName == TextResources.DecodeText("", 57467)) {
                return this;
            }
            
            return null;
        }
        /// <summary>
        /// Created by the static initializer, so the constructor's calls into TextResources and
        /// ChartDataLoader run when the class is first used, and an exception there would surface
        /// as a TypeInitializationException.
        /// </summary>
        public static readonly ValueOverlayPlugin _defaultPlugin = new ValueOverlayPlugin();
    }
    /// <summary>
    /// Same structure as ValueOverlayPlugin, with its own decoded keys; the directly wrapped option
    /// is matched by the interface IRegressionTrendline, so any class implementing it qualifies,
    /// and the converted form produces TrendlineSettings.
    /// </summary>
    internal class SeriesOverlayPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin {
        private string nameField;
        private string typeField;
        private double priorityField;
        /// <summary>
        /// Name and Type again share one decoded key, distinct from the one ValueOverlayPlugin
        /// uses, while priority uses the same GetDoubleValue(1) call.
        /// </summary>
        public SeriesOverlayPlugin() {
            Name = TextResources.DecodeText("", 57756);
            Type = TextResources.DecodeText("", 57756);
            priority = ChartDataLoader.GetDoubleValue(1);
        }
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 plotDefinition, IChartOption chartOption, IPluginConfig config) {
            // A plot that is neither OHLC nor HiLo returns null before the option is inspected at
            // all.
            if (!(plotDefinition is IOhlcSeriesDefinition) && !(plotDefinition is IHiLoSeriesDefinition)) {
                return null;
            }
            
            // Because this is an interface test, a regression option arriving as a ConditionOption
            // that also implements IRegressionTrendline is wrapped here and skips the conversion
            // below.
            if (chartOption is IRegressionTrendline) {
                IRegressionTrendline regressionOption = chartOption as IRegressionTrendline;
                return new TrendlineOverlayBuilder(plotDefinition, regressionOption);
            }
            
            if (chartOption is ConditionOption) {
                ConditionOption overlayOption = chartOption as ConditionOption;
                // The comparison uses string equality, so the type must match the decoded key
                // exactly, including case.
                if (overlayOption.type == TextResources.DecodeText("", 62184)) {
                    bool? strictMode = null;
                    IStrictModeOption strictOption = overlayOption as IStrictModeOption;
                    if (strictOption != null) {
                        strictMode = strictOption._strictMode;
                    }
                    
                    // TrendlineSettings receives option() and strictMode, which is null when the
                    // option lacks IStrictModeOption.
                    return new TrendlineOverlayBuilder(plotDefinition, new TrendlineSettings(chartOption.option(), strictMode));
                }
            }
            
            return null;
        }
        public string Name {
            get {
                return nameField;
            }
            private set {
                nameField = value;
            }
        }
        public string Type {
            get {
                return typeField;
            }
            private set {
                typeField = value;
            }
        }
        public double priority {
            get {
                return priorityField;
            }
            private set {
                priorityField = value;
            }
        }
        public IInterfaceQuery queryInterface(string interfaceName) {
            // Matches two decoded names of its own; every other name, including those accepted by
            // the sibling plugins, returns null.
            if (interfaceName == TextResources.DecodeText("", 62205) || interfaceName == TextResources.DecodeText("", 60137)) {
                return this;
            }
            
            return null;
        }
        /// <summary>
        /// Shared instance built during type initialisation, like the other plugins' _defaultPlugin
        /// fields.
        /// </summary>
        public static readonly SeriesOverlayPlugin _defaultPlugin = new SeriesOverlayPlugin();
    }
    /// <summary>
    /// Same pattern again: an IPolynomialTrend is wrapped directly, and a ConditionOption with the
    /// matching key becomes a FourierTrendline settings object.
    /// </summary>
    internal class ScaleOverlayPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin {
        private string nameField;
        private string typeField;
        private double priorityField;
        public ScaleOverlayPlugin() {
            Name = TextResources.DecodeText("", 60202);
            Type = TextResources.DecodeText("", 60202);
            priority = ChartDataLoader.GetDoubleValue(1);
        }
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 plotDefinition, IChartOption chartOption, IPluginConfig config) {
            // OHLC and HiLo series are the only plot kinds this factory serves; anything else
            // returns null.
            if (!(plotDefinition is IOhlcSeriesDefinition) && !(plotDefinition is IHiLoSeriesDefinition)) {
                return null;
            }
            
            // An interface test, so every implementer of IPolynomialTrend is passed to the builder
            // unchanged.
            if (chartOption is IPolynomialTrend) {
                IPolynomialTrend polynomialOption = chartOption as IPolynomialTrend;
                return new TrendlineOverlayBuilder(plotDefinition, polynomialOption);
            }
            
            if (chartOption is ConditionOption) {
                ConditionOption overlayOption = chartOption as ConditionOption;
                // A ConditionOption with any other type string is not converted and ends at the
                // final return null.
                if (overlayOption.type == TextResources.DecodeText("", 61042)) {
                    bool? strictMode = null;
                    IStrictModeOption strictOption = overlayOption as IStrictModeOption;
                    if (strictOption != null) {
                        strictMode = strictOption._strictMode;
                    }
                    
                    // FourierTrendline is built from option() and the strict-mode flag, then
                    // wrapped; strictMode is null unless the option implements IStrictModeOption.
                    return new TrendlineOverlayBuilder(plotDefinition, new FourierTrendline(chartOption.option(), strictMode));
                }
            }
            
            return null;
        }
        public string Name {
            get {
                return nameField;
            }
            private set {
                nameField = value;
            }
        }
        public string Type {
            get {
                return typeField;
            }
            private set {
                typeField = value;
            }
        }
        public double priority {
            get {
                return priorityField;
            }
            private set {
                priorityField = value;
            }
        }
        public IInterfaceQuery queryInterface(string interfaceName) {
            // Returns itself for either of two decoded names and null for all others.
            if (interfaceName == TextResources.DecodeText("", 58404) || interfaceName == TextResources.DecodeText("", 60349)) {
                return this;
            }
            
            return null;
        }
        public static readonly ScaleOverlayPlugin _defaultPlugin = new ScaleOverlayPlugin();
    }
    /// <summary>
    /// Same pattern: a LinearForecastOption is wrapped directly, and a ConditionOption with the
    /// matching key becomes a TrendlineOption2.
    /// </summary>
    internal class GridOverlayPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin {
        private string nameField;
        private string typeField;
        private double priorityField;
        public GridOverlayPlugin() {
            Name = TextResources.DecodeText("", 58268);
            Type = TextResources.DecodeText("", 58268);
            priority = ChartDataLoader.GetDoubleValue(1);
        }
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 plotDefinition, IChartOption chartOption, IPluginConfig config) {
            // Plots other than OHLC and HiLo are turned away here, before any option test.
            if (!(plotDefinition is IOhlcSeriesDefinition) && !(plotDefinition is IHiLoSeriesDefinition)) {
                return null;
            }
            
            // Checked ahead of ConditionOption, so this type wins whenever both tests would hold.
            if (chartOption is LinearForecastOption) {
                LinearForecastOption forecastOption = chartOption as LinearForecastOption;
                return new TrendlineOverlayBuilder(plotDefinition, forecastOption);
            }
            
            if (chartOption is ConditionOption) {
                ConditionOption overlayOption = chartOption as ConditionOption;
                // Only this exact decoded key triggers conversion; any other ConditionOption
                // yields null.
                if (overlayOption.type == TextResources.DecodeText("", 57921)) {
                    bool? strictMode = null;
                    IStrictModeOption strictOption = overlayOption as IStrictModeOption;
                    if (strictOption != null) {
                        strictMode = strictOption._strictMode;
                    }
                    
                    // TrendlineOption2 takes option() and the strict-mode flag, which is null when
                    // IStrictModeOption is absent.
                    return new TrendlineOverlayBuilder(plotDefinition, new TrendlineOption2(chartOption.option(), strictMode));
                }
            }
            
            return null;
        }
        public string Name {
            get {
                return nameField;
            }
            private set {
                nameField = value;
            }
        }
        public string Type {
            get {
                return typeField;
            }
            private set {
                typeField = value;
            }
        }
        public double priority {
            get {
                return priorityField;
            }
            private set {
                priorityField = value;
            }
        }
        public IInterfaceQuery queryInterface(string interfaceName) {
            // Returns itself for two decoded names, otherwise null.
            if (interfaceName == TextResources.DecodeText("", 62755) || interfaceName == TextResources.DecodeText("", 63175)) {
                return this;
            }
            
            return null;
        }
        public static readonly GridOverlayPlugin _defaultPlugin = new GridOverlayPlugin();
    }
    /// <summary>
    /// Same pattern: a QuadraticFitOption is wrapped directly, and a ConditionOption with the
    /// matching key becomes a TrendlineForecastOption.
    /// </summary>
    internal class LabelOverlayPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin {
        private string nameField;
        private string typeField;
        private double priorityField;
        public LabelOverlayPlugin() {
            Name = TextResources.DecodeText("", 57662);
            Type = TextResources.DecodeText("", 57662);
            priority = ChartDataLoader.GetDoubleValue(1);
        }
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 plotDefinition, IChartOption chartOption, IPluginConfig config) {
            // A null or unsupported plot definition returns null.
            if (!(plotDefinition is IOhlcSeriesDefinition) && !(plotDefinition is IHiLoSeriesDefinition)) {
                return null;
            }
            
            // The option object is handed to the builder as is, without any conversion step.
            if (chartOption is QuadraticFitOption) {
                QuadraticFitOption fitOption = chartOption as QuadraticFitOption;
                return new TrendlineOverlayBuilder(plotDefinition, fitOption);
            }
            
            if (chartOption is ConditionOption) {
                ConditionOption overlayOption = chartOption as ConditionOption;
                // A type string differing from this decoded key leaves the method on the final
                // null.
                if (overlayOption.type == TextResources.DecodeText("", 57518)) {
                    bool? strictMode = null;
                    IStrictModeOption strictOption = overlayOption as IStrictModeOption;
                    if (strictOption != null) {
                        strictMode = strictOption._strictMode;
                    }
                    
                    // TrendlineForecastOption is constructed from option() and strictMode, which
                    // stays null without IStrictModeOption.
                    return new TrendlineOverlayBuilder(plotDefinition, new TrendlineForecastOption(chartOption.option(), strictMode));
                }
            }
            
            return null;
        }
        public string Name {
            get {
                return nameField;
            }
            private set {
                nameField = value;
            }
        }
        public string Type {
            get {
                return typeField;
            }
            private set {
                typeField = value;
            }
        }
        public double priority {
            get {
                return priorityField;
            }
            private set {
                priorityField = value;
            }
        }
        public IInterfaceQuery queryInterface(string interfaceName) {
            // Returns itself for two decoded names and null for any other.
            if (interfaceName == TextResources.DecodeText("", 60116) || interfaceName == TextResources.DecodeText("", 60840)) {
                return this;
            }
            
            return null;
        }
        public static readonly LabelOverlayPlugin _defaultPlugin = new LabelOverlayPlugin();
    }
    /// <summary>
    /// Same pattern: a MovingAverageOption is wrapped directly, and a ConditionOption with the
    /// matching key becomes a PeriodOption.
    /// </summary>
    internal class MarkerOverlayPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin {
        private string nameField;
        private string typeField;
        private double priorityField;
        public MarkerOverlayPlugin() {
            Name = TextResources.DecodeText("", 62450);
            Type = TextResources.DecodeText("", 62450);
            priority = ChartDataLoader.GetDoubleValue(1);
        }
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 plotDefinition, IChartOption chartOption, IPluginConfig config) {
            // Only OHLC and HiLo plots go past this guard.
            if (!(plotDefinition is IOhlcSeriesDefinition) && !(plotDefinition is IHiLoSeriesDefinition)) {
                return null;
            }
            
            // Tested first, so a MovingAverageOption never reaches the ConditionOption conversion.
            if (chartOption is MovingAverageOption) {
                MovingAverageOption averageOption = chartOption as MovingAverageOption;
                return new TrendlineOverlayBuilder(plotDefinition, averageOption);
            }
            
            if (chartOption is ConditionOption) {
                ConditionOption overlayOption = chartOption as ConditionOption;
                // Conversion happens only on an exact match with this decoded key.
                if (overlayOption.type == TextResources.DecodeText("", 59970)) {
                    bool? strictMode = null;
                    IStrictModeOption strictOption = overlayOption as IStrictModeOption;
                    if (strictOption != null) {
                        strictMode = strictOption._strictMode;
                    }
                    
                    // PeriodOption is built from option() and strictMode, which is null when
                    // IStrictModeOption is not implemented.
                    return new TrendlineOverlayBuilder(plotDefinition, new PeriodOption(chartOption.option(), strictMode));
                }
            }
            
            return null;
        }
        public string Name {
            get {
                return nameField;
            }
            private set {
                nameField = value;
            }
        }
        public string Type {
            get {
                return typeField;
            }
            private set {
                typeField = value;
            }
        }
        public double priority {
            get {
                return priorityField;
            }
            private set {
                priorityField = value;
            }
        }
        public IInterfaceQuery queryInterface(string interfaceName) {
            // Returns itself for two decoded names and null otherwise.
            if (interfaceName == TextResources.DecodeText("", 59287) || interfaceName == TextResources.DecodeText("", 63076)) {
                return this;
            }
            
            return null;
        }
        /// <summary>
        /// Shared instance created during type initialisation, as in the other five plugins.
        /// </summary>
        public static readonly MarkerOverlayPlugin _defaultPlugin = new MarkerOverlayPlugin();
    }
    internal abstract partial class CoordinateSystemBase<TPlotDefinition> : PlotDefinitionBase<TPlotDefinition> where TPlotDefinition : IPlotDefinition {
        /// <summary>
        /// Returns the same decoded string for every TPlotDefinition, since the body reads neither
        /// the type argument nor instance state; the method is not sealed, so derived classes can
        /// override it again.
        /// </summary>
        public override string _getCoordinateSystemType() {
            return TextResources.DecodeText("", 63258);
        }
    }
}
