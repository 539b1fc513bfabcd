/*
 * Holds the data side of one parallel chart point: its category value, its formatted value and its
 * formatter. It answers the template tokens that data labels and tooltips use. Text and tooltip
 * options are created once per point from the plot view's data-point options. Symbol size and
 * shape come from a search through four style levels, from the point itself up to the plot
 * configuration. CreateDataLabel and _createTooltipHtmlContent parse a template and evaluate it
 * with a FieldTokenResolver built on this object, which calls back into getTokenValue to turn
 * token names and paths into formatted values.
 */
using System;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends{
/// <summary>
///     パラレルチャートデータポイントレイアウトビュー
///   </summary>
    internal abstract partial class SymbolPointBase<T0, T1> : PlotElement<T0, T1>, IParallelPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IPointDataModel, IChartItem, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider where T0 : IParallelSeriesView where T1 : IParallelPointDataModel {
/// <summary>
///親のシリーズビューの値該当項目です。
///    </summary>
        private readonly ICategoryValue categoryValue;
/// <summary>
///フォーマット済みの値です。
///    </summary>
        private readonly IDimensionValue formattedValue;
/// <summary>
///文字列形式設定です。
///    </summary>
        private readonly IFormatter formatter;
/// <summary>
///テキスト定義メソッドオブジェクトです。
///    </summary>
        private ILabelBase textOption;
/// <summary>
///シリーズビューを取得します。
///    </summary>
        public IParallelSeriesView _getParallelSeriesView(){
            // Owner is the generic series view, returned here through its parallel series
            // interface.
            return Owner;
        }
/// <summary>
///テキスト定義プロパティ取得処理
///    </summary>
        public override ILabelBase Text{
            get{
                if(textOption == null) {
                    // Created on first access by passing the plot view's data-point label option
                    // to the clone marker's _cloneOf, then returned unchanged on later reads.
                    textOption = _getPlotView()._textDefinition()._getDataLabelOptionCloneMarker()._cloneOf(_getPlotView()._dataPointDataLabelOption());
                }
                return textOption;
            }
        }
/// <summary>
///ツールチップ定義プロパティ取得処理
///    </summary>
        public override TooltipOption tooltip{
            get{
                if(tooltipModel == null) {
                    // Same lazy pattern as Text: the tooltip model is created once from the plot
                    // view's data-point tooltip option and then reused.
                    tooltipModel = PlotConfigTooltipOptionCloner._plotConfigTooltipOptionCloneMarker._cloneOf(_getPlotView()._dataPointTooltipOption());
                }
                return tooltipModel;
            }
        }
        protected bool IsSwapAxes(){
            // Reads the swapAxes flag from the parallel plot definition reached through the series
            // view.
            return _getParallelSeriesView()._getParallelPlotView()._getDefinition()._plotConfigOption.swapAxes;
        }
        public override double _getStyleSymbolSize(){
            // Checks four style levels from most to least specific: the point's internal style,
            // the series view's internal style, the series data model's style, then the plot
            // configuration style. The first level with a symbolSize wins. Example: if the point
            // has no size and the series view has 8, the result is 8. If no level has a size, a
            // loader-supplied default is returned.
            IMarkerStyle style = _internalStyle();
            if(style != null) {
                if(style.symbolSize.HasValue) {
                    return style.symbolSize.Value;
                }
            }
            style = Owner._internalStyle();
            if(style != null) {
                if(style.symbolSize.HasValue) {
                    return style.symbolSize.Value;
                }
            }
            style = Owner._getParallelSeriesDataModel()._getSeriesStyle();
            if(style != null) {
                if(style.symbolSize.HasValue) {
                    return style.symbolSize.Value;
                }
            }
            style = GetPlotDefinition()._plotConfigOption.style;
            if(style != null) {
                if(style.symbolSize.HasValue) {
                    return style.symbolSize.Value;
                }
            }
            return ChartDataLoader.GetDoubleValue(36);
        }
        public override string _getStyleSymbolShape(){
            // Checks the same four levels as the size search, treating a null or empty shape as
            // unset. Returns null when no level has a shape, and the symbol definition resolver
            // then chooses using the legend and default shapes it also receives.
            IMarkerStyle style = _internalStyle();
            if(style != null) {
                if(style.symbolShape != null) {
                    if(style.symbolShape != "") {
                        return style.symbolShape;
                    }
                }
            }
            style = Owner._internalStyle();
            if(style != null) {
                if(style.symbolShape != null) {
                    if(style.symbolShape != "") {
                        return style.symbolShape;
                    }
                }
            }
            style = Owner._getParallelSeriesDataModel()._getSeriesStyle();
            if(style != null) {
                if(style.symbolShape != null) {
                    if(style.symbolShape != "") {
                        return style.symbolShape;
                    }
                }
            }
            style = GetPlotDefinition()._plotConfigOption.style;
            if(style != null) {
                if(style.symbolShape != null) {
                    if(style.symbolShape != "") {
                        return style.symbolShape;
                    }
                }
            }
            return null;
        }
        protected override ChartSeriesStyle CreateDataPointStyleOption(){
            ChartSeriesStyle option = base.CreateDataPointStyleOption();
            IParallelSeriesDataModel seriesModel = Owner._getParallelSeriesDataModel();
            // Merges the series data model's style into the base data-point option, so
            // series-level settings reach each point.
            StyleOptionMerger._mergeToInternalDataPointStyleOption(option, seriesModel._getSeriesStyle());
            return option;
        }
        protected override ITextHolder CreateDataLabel(){
            // A label is considered only when text encodings exist and their count exceeds a
            // loader-supplied threshold. Explicit template text takes priority; otherwise a legend
            // template is built from the encodings.
            System.Collections.Generic.List<IAggregatedFieldEncoding> encodings = _getPlotView()._getDefinition()._getEncodingsDefinition()._textEncodingDefinitions;
            string template = null;
            if(encodings != null) {
                if(encodings.Count > ChartDataLoader.GetIntValue(0)) {
                    template = GetTemplateText();
                    if(template == null) {
                        template = BuildLegendTemplate(encodings);
                    }
                }
            }
            // Missing encodings, or a template that is null or empty, produce no label at all.
            if(template == null || template == "") {
                return null;
            }
            TemplateParser parser = TemplateParser._defaultSyntaxEngine();
            ITemplateExpression expression = parser.parse(template);
            System.Collections.Generic.List<IPluginConfig> plugins = GetPlotDefinition()._plotConfigOption.plugins;
            PluginCollection pluginCollection = GetPlotDefinition()._pluginCollection;
            // Both resolvers call back into this object: getTokenValue answers field tokens
            // through the token resolver, and Text.format supplies the format override.
            FieldTokenResolver tokenResolver = new FieldTokenResolver(this, encodings, formatter, this);
            FormatOverrideResolver formatResolver = new FormatOverrideResolver(Text.format, this);
            string result = parser.evaluate(expression, new FormatContext(tokenResolver, this, formatResolver), plugins, pluginCollection);
            // The evaluated string is split into lines. A PointLabel is made only when the line
            // count exceeds a loader-supplied threshold; otherwise the result is null.
            System.Collections.Generic.List<string> lines = _toLines(result);
            if(lines != null) {
                if(lines.Count > ChartDataLoader.GetIntValue(0)) {
                    return new PointLabel(lines, this);
                }
            }
            return null;
        }
/// <summary>
///ツールチップ用の文字列を作成します。
///    </summary>
/// <returns>作成したHTML文字列</returns>
        public override string _createTooltipHtmlContent(TooltipOption tooltipOption){
            // Uses the tooltip encodings with the same parse and evaluate steps as
            // CreateDataLabel. The template comes from the tooltip option or is built from those
            // encodings, and the result is converted to HTML instead of split into lines.
            System.Collections.Generic.List<IAggregatedFieldEncoding> encodings = _getPlotView()._getDefinition()._getEncodingsDefinition()._tooltipEncodingDefinitions;
            string template = null;
            if(encodings != null) {
                if(encodings.Count > ChartDataLoader.GetIntValue(0)) {
                    template = GetTooltipTemplate(tooltipOption);
                    if(template == null) {
                        template = BuildTooltipTemplate(encodings);
                    }
                }
            }
            TemplateParser parser = TemplateParser._defaultSyntaxEngine();
            ITemplateExpression expression = parser.parse(template);
            System.Collections.Generic.List<IPluginConfig> plugins = GetPlotDefinition()._plotConfigOption.plugins;
            PluginCollection pluginCollection = GetPlotDefinition()._pluginCollection;
            FieldTokenResolver tokenResolver = new FieldTokenResolver(this, encodings, formatter, this);
            FormatOverrideResolver formatResolver = new FormatOverrideResolver(Text.format, this);
            string result = parser.evaluate(expression, new FormatContext(tokenResolver, this, formatResolver), plugins, pluginCollection);
            return ToHtml(result);
        }
        public override IPlotViewBase _getPlotView(){
            // Reaches the plot view through the owning series view, which Text, tooltip and the
            // encoding lookups all depend on.
            return Owner._getParallelPlotView();
        }
/// <summary>
///シリーズビューを取得します。
///    </summary>
        public override IElementView parent{
            get{
                return _getParallelSeriesView();
            }
        }
/// <summary>
///該当項目を取得します。
///    </summary>
        public AggregateValue dimension{
            get{
                return _getCategoryValue()._getValue();
            }
        }
/// <summary>
///フォーマット済みの値を取得します。
///    </summary>
        public System.Nullable<double> value{
            get{
                // Passes through the numeric value of the formatted value, which can be null.
                return formattedValue._value();
            }
        }
/// <summary>
///詳細項目を取得します。
///    </summary>
        public AggregateValue detail{
            get{
                // Returns null when the series view has no detail key provider; otherwise returns
                // its key.
                IPointKeyProvider detailValue = Owner._getDetailValue();
                if(detailValue != null) {
                    return detailValue._key();
                }
                return null;
            }
        }
/// <summary>
///プロパティ名より値を取得します。
///    </summary>
/// <param name="prop">対象プロパティ名</param>
/// <returns>結果値</returns>
        private IStringFormatter GetValueFieldProperty(string prop){
            // With no data field definition on the category value, no value-field property can be
            // answered. Otherwise the property name selects the field label, the raw value or the
            // series aggregate name, each wrapped with this point's formatter. A missing source or
            // an unmatched name returns null.
            IDataFieldDefinition definition = _getCategoryValue()._getDataFieldDefinition();
            if(definition==null) {
                return null;
            }
            if(prop == TextResources.DecodeText("", 60538)) {
                string label = definition._label;
                if(label != null) {
                    return new FormattedValue(label, formatter);
                }
                return null;
            }
            if(prop == TextResources.DecodeText("", 63707)) {
                AggregateValue rawValue = _getValue().rawValue;
                if(rawValue != null) {
                    return new FormattedValue(rawValue, formatter);
                }
                return null;
            }
            if(prop == TextResources.DecodeText("", 62897)) {
                IValueEncoding valueDefinition = Owner._getParallelSeriesDataModel()._getValueDefinition();
                // The aggregate name is available only when the series value encoding is an
                // IAggregatedValueEncoding and its aggregate is set.
                if(valueDefinition is IAggregatedValueEncoding) {
                    System.Nullable<Aggregate> aggregate = ((IAggregatedValueEncoding)valueDefinition)._getAggregate();
                    if(aggregate.HasValue) {
                        return new FormattedValue(ValueConverter.AggregateToString(aggregate.Value), formatter);
                    }
                }
            }
            return null;
        }
/// <summary>
///プロパティ名より値を取得します。
///    </summary>
/// <param name="prop">対象プロパティ名</param>
/// <returns>結果値</returns>
        private IStringFormatter GetCategoryFieldProperty(string prop){
            // Category properties require the category encoding to also implement
            // ICategoryEncoding2. The property name then selects the field label or this point's
            // category value; anything else returns null.
            ICategoryEncoding encoding = _getPlotView()._getDefinition()._getEncodingsDefinition()._getCategoryEncodingDefinition();
            if(encoding is ICategoryEncoding2) {
                ICategoryEncoding2 categoryEncoding = (ICategoryEncoding2) encoding;
                if(prop == TextResources.DecodeText("", 59801)) {
                    string label = categoryEncoding._getDataFieldDefinition()._label;
                    if(label != null) {
                        return new FormattedValue(label, formatter);
                    }
                    return null;
                }
                if(prop == TextResources.DecodeText("", 59693)) {
                    ICategoryValue category = _getCategoryValue();
                    if(category != null) {
                        return new FormattedValue(category._getValue(), formatter);
                    }
                    return null;
                }
            }
            return null;
        }
/// <summary>
///プロパティ名より値を取得します。
///    </summary>
/// <param name="prop">対象プロパティ名</param>
/// <returns>結果値</returns>
        private IStringFormatter GetDetailFieldProperty(string prop){
            // Detail properties come from the series data model's detail key provider and require
            // its definition. The property name selects the field label or the detail key, and a
            // null label or key gives null.
            IPointKeyProvider detailValue = Owner._getParallelSeriesDataModel()._getDetailValue();
            if(detailValue != null) {
                if(detailValue._definition() != null) {
                    if(prop == TextResources.DecodeText("", 62928)) {
                        string label = detailValue._definition()._dataFieldDefinition._label;
                        if(label != null) {
                            return new FormattedValue(label, formatter);
                        }
                        return null;
                    }
                    if(prop == TextResources.DecodeText("", 62391)) {
                        AggregateValue key = detailValue._key();
                        if(key != null) {
                            return new FormattedValue(key, formatter);
                        }
                        return null;
                    }
                }
            }
            return null;
        }
        public IStringFormatter getTokenValue(string name, string path, System.Nullable<double> value){
            // A null token name gives null before the path is read.
            if(name == null) {
                return null;
            }
            // The path is split on a separator, and the segment at a loader-supplied index becomes
            // the property name for the value, category and detail lookups. The color, shape and
            // size lookups receive the whole path instead.
            string prop = ArrayExtensions.Get(StringExtensions.split(path, TextResources.DecodeText("", 59198)), ChartDataLoader.GetIntValue(0));
            // Each known token name dispatches to its own field-property helper, and names that
            // match none of them return null.
            if(name == TextResources.DecodeText("", 61630)) {
                return GetValueFieldProperty(prop);
            }
            else if(name == TextResources.DecodeText("", 59483)) {
                return TokenPropertyResolver._getColorFieldProperty(this, formatter, path);
            }
            else if(name == TextResources.DecodeText("", 57797)) {
                return TokenPropertyResolver._getShapeFieldProperty(this, formatter, path);
            }
            else if(name == TextResources.DecodeText("", 61870)) {
                return TokenPropertyResolver._getSizeFieldProperty(this, formatter, path);
            }
            else if(name == TextResources.DecodeText("", 62297)) {
                return GetCategoryFieldProperty(prop);
            }
            else if(name == TextResources.DecodeText("", 61354)) {
                return GetDetailFieldProperty(prop);
            }
            return null;
        }
        public string _getDefaultFormat(IExpressionSyntax syntax){
            // No default format or format type is supplied by this object; both methods return
            // null.
            return null;
        }
        public string _getDefaultFormatType(){
            return null;
        }
        public IFormatter _getStringFormatting(){
            return formatter;
        }
        public object getIdentifierValue(string identifier){
            // Passes identifier lookups, together with this point, to the shared
            // IdentifierResolver.
            return IdentifierResolver.getIdentifierValue(this, identifier);
        }
        public override IInterfaceQuery queryInterface(string name){
            // One interface name is answered with this object; every other name is passed to the
            // base class.
            if(name == TextResources.DecodeText("", 60933)) {
                return this;
            }
            return base.queryInterface(name);
        }
/// <summary>
///位置を取得します。
///  </summary>
/// <returns>位置</returns>
        public virtual IPoint _getLocation(){
            // The base returns null. SymbolPoint overrides this with a cached location, and _getX
            // and _getY there treat null as having no position.
            return null;
        }
/// <summary>
///親のシリーズビューの値該当項目取得処理
///    </summary>
        public ICategoryValue _getCategoryValue(){
            // Returns the stored category value read by dimension, GetValueFieldProperty and
            // GetCategoryFieldProperty; only GetCategoryFieldProperty checks it for null.
            return categoryValue;
        }
/// <summary>
///フォーマット済みの値取得処理
///    </summary>
        public IDimensionValue _getValue(){
            return formattedValue;
        }
    }
}
