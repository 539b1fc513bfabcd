/*
 * Represents one flow of a Sankey plot as a plot element that can be hit-tested against its drawn
 * path, and that builds its own tooltip text. _tooltipContent asks _tooltipTextId for a template:
 * either the tooltip option's own template or a default one assembled from the plot's tooltip
 * encodings. That template is parsed, evaluated against resolvers that receive this object, and
 * converted to HTML. During evaluation, getTokenValue dispatches on the token name and the first
 * dot-separated path segment to helpers that read labels from the Sankey category and value
 * encodings, or values from the flow's model. _getDefaultFormat supplies formats from the same
 * encodings, while subclasses provide the plot view, the source and target nodes, and the index.
 */
using GrapeCity.DataVisualization.Options;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    #region Classes

    internal abstract partial class FlowViewBase : PlotElement<ISankeyPlotView, ISankeyFlowDataModel>, ISankeyFlowView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, ISankeyFlowModel, IChartItem, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider
    {
        /// <summary>
        /// Label object exposed through the Text property.
        /// </summary>
        private readonly ILabelBase textLabel;
        /// <summary>
        /// Tooltip option exposed through the tooltip property and passed to _tooltipTextId when
        /// tooltip content is built.
        /// </summary>
        private readonly TooltipOption flowTooltip;
        /// <summary>
        /// Formatter shared by every FormattedValue and LinkEndpoints created here, by the
        /// FieldTokenResolver, and by _getStringFormatting.
        /// </summary>
        private readonly IFormatter stringFormatting;
        /// <summary>
        /// Outline used for hit testing; while it is null, _hitTest never reports a hit.
        /// </summary>
        protected IPath FlowPath;
        private double showWeight;

        public abstract ISankeyPlotView _getSankeyPlotView();
        public ISankeyFlowModel _toSankeyFlowModel() => this;

        public IColor _color { get; set; }

        public double _getShowWeight() => this.showWeight;

        public override IPlotViewBase _getPlotView() => this.Owner;
        public abstract ISankeyNodeView _getSourceNodeView();
        public abstract ISankeyNodeView _getTargetNodeView();
        public abstract int _getIndex();

        /// <summary>
        /// The same ChartDataLoader key is used for the element type placed in hit-test results, so
        /// both always agree.
        /// </summary>
        public override ElementType ElementType => (ElementType)ChartDataLoader.GetIntValue(58);

        public override IElementView parent => this._getPlotView();

        /// <summary>
        /// Public value is read straight from _weight, which only this class can set.
        /// </summary>
        public double? value => this._weight;

        public double? _weight { get; private set; }

        public override ILabelBase Text => this.textLabel;

        public override TooltipOption tooltip => this.flowTooltip;

        public override TooltipContent _tooltipContent()
        {
            // An empty string is treated like null, so a template that evaluates to nothing
            // produces no tooltip rather than an empty label.
            string id = this._tooltipTextId(this.flowTooltip);

            if (id == null || id.Length <= 0)
                return null;

            IStyle2 style = this.CreateTooltipStyle();

            return new StyledLabel(id, style);
        }

        public override IInterfaceQuery queryInterface(string id)
        {
            // Returns this object for two specific interface ids and defers every other id to the
            // base class.
            if (id == TextResources.DecodeText("", 58428) || id == TextResources.DecodeText("", 59108))
                return this;

            return base.queryInterface(id);
        }

        protected override ChartSeriesStyle CreateDataPointStyleOption()
        {
            // Every flow's point style starts from the flow style in the Sankey plot's
            // configuration option.
            return new ChartSeriesStyle(this._getSankeyPlotView()._getSankeyPlotDefinition()._getSankeyPlotConfigOption().flow.style);
        }

        private TooltipOption _flowTooltipOption(ISankeyPlotDataModel model)
        {
            // Returns a clone of the model's flow tooltip option when one is configured; otherwise
            // returns a new DefaultChartEntry built with no JSON and no flag.
            TooltipOption tooltipOption = model._getFlowTooltipOption();

            if (tooltipOption != null)
                return PlotConfigTooltipOptionCloner._plotConfigTooltipOptionCloneMarker._cloneOf(tooltipOption);

            return new DefaultChartEntry(default(JsonElement?), default(bool?));
        }

        private ILabelBase _flowText(ISankeyPlotDataModel model)
        {
            // Always returns a new DataLabelOption2 with no JSON and no flag; the model argument
            // is not read.
            return new DataLabelOption2(default(JsonElement?), default(bool?));
        }

        private string _tooltipTextId(TooltipOption tooltipOption)
        {
            ISankeyPlotDataModel sankeyModel = this._getSankeyPlotView()._getSankeyPlotDefinition();
            List<IAggregatedFieldEncoding> sankeyEncodingModel = sankeyModel._encodingsDefinition._tooltipEncodingDefinitions;
            // Null here means either there are no tooltip encodings or no template could be
            // chosen; in both cases no parsing is done.
            string template = this._getTemplate(tooltipOption, sankeyEncodingModel);

            if (template == null)
                return null;

            TemplateParser syntaxEngine = TemplateParser._defaultSyntaxEngine();
            ITemplateExpression tokenTexts = syntaxEngine.parse(template);
            List<IPluginConfig> plugins = sankeyModel._plotConfigOption.plugins;
            PluginCollection pluginCollection = sankeyModel._pluginCollection;
            // This is the same tooltip encoding list as sankeyEncodingModel, read again through
            // the same path.
            List<IAggregatedFieldEncoding> flowEncodingModel = this._getSankeyPlotView()._getSankeyPlotDefinition()._encodingsDefinition._tooltipEncodingDefinitions;
            // This object is passed where the token-value, identifier and default-format roles are
            // expected, which it implements through getTokenValue, getIdentifierValue and
            // _getDefaultFormat.
            FieldTokenResolver tooltipHtmlText = new FieldTokenResolver(this, flowEncodingModel, this.stringFormatting, this);
            FormatContext controller = new FormatContext(tooltipHtmlText, this, this);
            // Evaluation uses the plot config's plugin list together with the model's plugin
            // collection.
            string plainText = syntaxEngine.evaluate(tokenTexts, controller, plugins, pluginCollection);

            return this.ToHtml(plainText);
        }

        private string _getTemplate(TooltipOption tooltipOption, List<IAggregatedFieldEncoding> sankeyEncodingModel)
        {
            // With no tooltip encodings there is no tooltip at all, even if the option carries its
            // own template, because this check runs before the template check.
            if (sankeyEncodingModel == null || sankeyEncodingModel.Count <= 0)
                return null;

            if (tooltipOption != null && tooltipOption.template != null)
                return tooltipOption.template;

            return this._createDefaultTemplate(sankeyEncodingModel);
        }

        /// <summary>
        /// Builds a default template from a fixed leading entry followed by one value section per
        /// distinct field name, joined with ", ". For encodings on fields A, B, A the entries are
        /// the leading entry, A and B, so the result has three comma-separated parts.
        /// </summary>
        private string _createDefaultTemplate(List<IAggregatedFieldEncoding> encodingModel)
        {
            List<string> valueLabelTokenList = new List<string>();
            List<string> valueLabelTokenIdList = new List<string>();

            ArrayExtensions.Push(valueLabelTokenList, new string[] { TextResources.DecodeText("", 63464) });

            foreach (IAggregatedFieldEncoding encoding in encodingModel)
            {
                string fieldName = encoding._getFieldDefinition()._dataField._name;
                // valueLabelTokenIdList records the field names already added, so a repeated field
                // is skipped and keeps the format of its first encoding.
                if (ArrayExtensions.AnyMatch(valueLabelTokenIdList, (string id) => id == fieldName))
                    continue;

                string format = encoding._getFieldDefinition()._format;
                // Each section carries the field's own format, and the third argument is always
                // true.
                ArrayExtensions.Push(valueLabelTokenList, new string[] { TemplateStringHelper.getTemplateValueSection(fieldName, format, true) });
                ArrayExtensions.Push(valueLabelTokenIdList, new string[] { fieldName });
            }

            return ArrayExtensions.Join(valueLabelTokenList, ", ");
        }

        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> filter)
        {
            // Only elements on the requested z level can be hit, so callers probe each level
            // separately.
            if (this._zLevel != zLevel)
                return null;
            HitTester hitTester = new HitTester();

            // A point counts as a hit if it lies inside the filled path or on its stroke; the
            // stroke tolerance comes from the built point style, passed through _getStrokeWidth.
            if (this.FlowPath != null && (hitTester.contain(this.FlowPath, point.X, point.Y) || hitTester.containStroke(this.FlowPath, this._getStrokeWidth(styleBuilder._buildPointStyle(this).strokeWidth), point.X, point.Y)))
            {
                PlotElementInfo hitInfo = new PlotElementInfo(point, this, this, (ElementType)ChartDataLoader.GetIntValue(58), null);
                // A filter that rejects the hit makes this element report no hit at all.
                if (filter != null && !filter.predicate(hitInfo))
                    return null;

                return hitInfo;
            }

            return null;
        }

        /// <summary>
        /// A missing width is treated as 1.0. A width below the loader's minimum returns a fixed
        /// loader value; any other width is divided by a loader value.
        /// </summary>
        private double _getStrokeWidth(double? strokeWidth)
        {
            if (!(strokeWidth != null))
                strokeWidth = ((double?)(1.0));

            double? width = strokeWidth;
            double minimum = ChartDataLoader.GetIntValue(6);

            // The null test always passes here because a missing width was replaced above, and the
            // non-short-circuit & evaluates both sides.
            if (width.GetValueOrDefault() < minimum & width != null)
                return ChartDataLoader.GetDoubleValue(31);

            return (double)(strokeWidth.Value / ChartDataLoader.GetDoubleValue(16));
        }

        private double _getNumberValue(double? v, IPlotDefinition2 plotDefinition)
        {
            // Null values follow the showNulls setting and NaN values follow the showNaNs setting;
            // each maps to zero only when its setting is Zeros.
            ShowNulls showNulls = plotDefinition._plotOption.config.showNulls;
            ShowNulls showNaNs = plotDefinition._plotOption.config.showNaNs;

            if (!(v != null))
            {
                if (showNulls == ShowNulls.Zeros)
                    return ChartDataLoader.GetDoubleValue(0);
            }

            if (DoubleHelper.isNaN(v) && showNaNs == ShowNulls.Zeros)
                return ChartDataLoader.GetDoubleValue(0);

            return (double)v.Value;
        }

        /// <summary>
        /// Only token expressions get a default format. Three token names are matched only when
        /// their path is "flowValueTemplate". Any other token takes the format of the first tooltip
        /// encoding whose field name equals it; for example, token "Amount" with a tooltip field
        /// "Amount" returns that field's format.
        /// </summary>
        public string _getDefaultFormat(IExpressionSyntax syntax)
        {
            if (syntax is ITokenExpression)
            {
                string token = (syntax as ITokenExpression).token;
                string path = (syntax as ITokenExpression).path;
                ISankeyEncodings encodings = this._getSankeyPlotView()._getSankeyPlotDefinition()._encodingsDefinition;

                if (token == "flowFromLabel" && path == "flowValueTemplate")
                    return encodings._getSankeyCategoryEncodingDefinition()._fromFieldDefinition._format;

                if (token == "flowToLabel" && path == "flowValueTemplate")
                    return encodings._getSankeyCategoryEncodingDefinition()._toFieldDefinition._format;

                // The value label format comes from the first value encoding, cast to an
                // aggregated value encoding.
                if (token == "flowValueLabel" && path == "flowValueTemplate")
                    return ((ArrayExtensions.Get(encodings._valueEncodingDefinitions, 0) as IAggregatedValueEncoding)._getDataFieldDefinition()._format);

                foreach (var tooltipEncodingDefinition in encodings._tooltipEncodingDefinitions)
                {
                    IDataFieldDefinition tooltipFieldDefinition = tooltipEncodingDefinition._getFieldDefinition();

                    if (token == tooltipFieldDefinition._dataField._name)
                    {
                        return tooltipFieldDefinition._format;
                    }
                }
            }

            return null;
        }

        public string _getDefaultFormatType()
        {
            return null;
        }

        public IFormatter _getStringFormatting()
        {
            return this.stringFormatting;
        }

        private IStringFormatter _createTokenValueFromAMap(List<string> pathTokens)
        {
            // Like the other helpers, this removes the first path segment from pathTokens, which
            // changes the caller's list, and then matches that segment.
            string from1 = ArrayExtensions.shift(pathTokens);
            IDataFieldDefinition from1FieldDefinition = this._getSankeyPlotView()._getSankeyPlotDefinition()._encodingsDefinition._getSankeyCategoryEncodingDefinition()._fromFieldDefinition;
            // "flowFromLabel" yields the from field's label, and "flowFrom" yields the model's
            // source value; any other segment, or a null value, returns null.
            if (from1 == "flowFromLabel")
            {
                string from1Label = from1FieldDefinition._label;
                if (from1Label != null)
                    return new FormattedValue((AggregateValue)from1Label, this.stringFormatting);
            }

            if (from1 == "flowFrom")
            {
                AggregateValue valueOnTheFlow = model._source;
                if (valueOnTheFlow != null)
                    return new FormattedValue(valueOnTheFlow, this.stringFormatting);
            }

            return null;
        }

        private IStringFormatter _createTokenValueToAMap(List<string> pathTokens)
        {
            // Mirrors the from helper: "flowToLabel" yields the to field's label and "flowTo"
            // yields the model's target value.
            string to1 = ArrayExtensions.shift(pathTokens);
            IDataFieldDefinition to1FieldDefinition = this._getSankeyPlotView()._getSankeyPlotDefinition()._encodingsDefinition._getSankeyCategoryEncodingDefinition()._toFieldDefinition;
            if (to1 == "flowToLabel")
            {
                string to1Label = to1FieldDefinition._label;
                if (to1Label != null)
                    return new FormattedValue((AggregateValue)to1Label, this.stringFormatting);
            }

            if (to1 == "flowTo")
            {
                AggregateValue valueOnTheFlow = model._target;
                if (valueOnTheFlow != null)
                    return new FormattedValue(valueOnTheFlow, this.stringFormatting);
            }

            return null;
        }

        private IStringFormatter _createTokenValueFlowValue(List<string> pathTokens)
        {
            string flow = ArrayExtensions.shift(pathTokens);
            IAggregatedValueEncoding valueEncoding = ArrayExtensions.Get(this._getSankeyPlotView()._getSankeyPlotDefinition()._encodingsDefinition._valueEncodingDefinitions, 0) as IAggregatedValueEncoding;
            // "flowValueLabel" gives the value encoding's label, "flowValue" gives the model's
            // value, and "aggregate" gives the text ValueConverter produces for the encoding's
            // aggregate.
            if (flow == "flowValueLabel")
            {
                string labelForValueOfTheFlow = valueEncoding._getLabel();
                if (labelForValueOfTheFlow != null)
                    return new FormattedValue((AggregateValue)labelForValueOfTheFlow, this.stringFormatting);
            }

            if (flow == "flowValue")
            {
                AggregateValue valueOfTheFlow = model._value;
                if (valueOfTheFlow != null)
                    return new FormattedValue(valueOfTheFlow, this.stringFormatting);
            }

            if (flow == "aggregate")
            {
                Aggregate? aggregate = valueEncoding._getAggregate();
                if (aggregate != null)
                {
                    string aggregateText = ValueConverter.AggregateToString(aggregate.Value);
                    if (aggregateText != null)
                        return new FormattedValue((AggregateValue)aggregateText, this.stringFormatting);
                }
            }

            return null;
        }

        private IStringFormatter _createTokenValueFlowPrefix(List<string> pathTokens)
        {
            string token = ArrayExtensions.shift(pathTokens);
            ISankeyCategoryEncoding categoryEncoding = this._getSankeyPlotView()._getSankeyPlotDefinition()._encodingsDefinition._getSankeyCategoryEncodingDefinition();
            IDataFieldDefinition from1FieldDefinition = categoryEncoding._fromFieldDefinition;
            IDataFieldDefinition to1FieldDefinition = categoryEncoding._toFieldDefinition;

            // "flowName" joins the from and to labels around " => ", so labels Country and Product
            // give "Country => Product".
            if (token == "flowName")
            {
                string flowNameFormat = from1FieldDefinition._label + " => " + to1FieldDefinition._label;
                if (flowNameFormat != null)
                    return new FormattedValue((AggregateValue)(flowNameFormat), this.stringFormatting);
            }

            // "separator" returns a LinkEndpoints pair only when both the source and target values
            // exist.
            if (token == "separator")
            {
                var valueOnTheFlowTo = model._target;
                var valueOnTheFlowFrom = model._source;

                if (valueOnTheFlowFrom != null && valueOnTheFlowTo != null)
                    return new LinkEndpoints(valueOnTheFlowFrom, valueOnTheFlowTo, this.stringFormatting);
            }

            return null;
        }

        public IStringFormatter getTokenValue(string token, string path, double? value)
        {
            List<string> pathTokens;

            // A null token returns null before the path is split.
            if (token == null)
                return null;

            // The token chooses the helper, and the first path segment chooses the value. For
            // token "flowToLabel" with path "flowTo.x", the helper removes "flowTo" and returns
            // the model's target value.
            pathTokens = StringExtensions.split(path, ".");

            if (token == "flowFromLabel")
                return this._createTokenValueFromAMap(pathTokens);
            else if (token == "flowToLabel")
                return this._createTokenValueToAMap(pathTokens);
            else if (token == "flowValueLabel")
                return this._createTokenValueFlowValue(pathTokens);
            else if (token == "flowValueTemplate")
                return this._createTokenValueFlowPrefix(pathTokens);

            return null;
        }

        public object getIdentifierValue(string token)
        {
            // Identifier lookup is delegated to IdentifierResolver, with this flow as the context.
            return IdentifierResolver.getIdentifierValue(this, token);
        }
    }
    #endregion
}
