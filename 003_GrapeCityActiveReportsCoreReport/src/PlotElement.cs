/*
 * Represents one plotted data point in a chart view: it wraps a data point model (T1) and an owner
 * view (T0), and answers style, tooltip, legend, selection, hover, visibility and data queries for
 * that point. A render style is assembled in layers from the style builder, and single style
 * properties are resolved through fallback chains from the point's own changed options, through
 * the data-view configuration, to the plot configuration. Layout goes through _layout, which
 * clears the coordinate lists, asks the subclass for layout info and forwards it to an optional
 * point layout view, which is rendered again after the element. Many values, such as the id,
 * adorner locations, data label, style options and helper providers, are created on first access
 * and cached. Subclasses supply the shape, parent, text, tooltip, plot view and adorner locations.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Abstract base for point views; T0 is the owner view passed to the base element, and T1 is
    /// the data point model, which may be absent, so most members check it before use.
    /// </summary>
    internal abstract class PlotElement<T0, T1> : ChartElement3<T0>, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IChartItem, IShapeContainer, ITooltipContentHost, ITooltipProvider
        where T0 : IView
        where T1 : IDataPoint
    {
        /// <summary>
        /// Cached result of CreateAdornerLocations; null means it will be rebuilt on the next
        /// _getAdornerLocations call, which ResetAdornerLocations forces.
        /// </summary>
        private System.Collections.Generic.List<IPoint> adornerLocations;
        /// <summary>
        /// Built lazily by GetId from the plot view id plus CreateIdSuffix, unless cloneId has
        /// already copied another view's id into it.
        /// </summary>
        private string id;
        /// <summary>
        /// Assigned once in the constructor; stays null when the plot definition has no point
        /// layout list definition, and _layout and RenderAfter both skip it in that case.
        /// </summary>
        private readonly PointLayoutView pointLayoutView;
        private bool isSelected;
        private bool isHover;
        private IColor legendColor;
        private string legendShape;
        private double? legendSize;
        private IColor legendBackgroundColor;
        private ILabelView dataLabelView;
        /// <summary>
        /// Created on demand by the style getter; _internalStyle hides it until it reports a
        /// change, so an untouched option never overrides the plot configuration.
        /// </summary>
        private ChartSeriesStyle internalStyle;
        /// <summary>
        /// Created on demand by selectedStyle from the data-view and plot selected styles, and
        /// exposed by _internalSelectedStyle only after it has been changed.
        /// </summary>
        private SelectionStyleOption internalSelectedStyle;
        /// <summary>
        /// Created on demand by unselectedStyle, mirroring the selected style field, including the
        /// rule that it is exposed only once changed.
        /// </summary>
        private SelectionStyleOption internalUnselectedStyle;
        /// <summary>
        /// Cache for _dataLabel; while CreateDataLabel returns null, the cache stays empty and the
        /// factory runs again on each call.
        /// </summary>
        private ITextHolder dataLabelText;
        private bool animationVisible;
        /// <summary>
        /// Created on first queryInterface request for its key and then reused; _modelProxy returns
        /// null until that happens.
        /// </summary>
        private IKeyedValueAccessor modelProxy;
        private IHtmlProvider htmlProvider;
        private double? legendLightness;
        private bool legendFiltered;
        /// <summary>
        /// T1 is constrained only to an interface and could be a value type, so null checks box it
        /// with an (object) cast before comparing.
        /// </summary>
        protected readonly T1 model;
        protected IPointStyleBuilder styleBuilder;
        private IStyle2 externalStyle;
        private double scale;
        /// <summary>
        /// The X and Y coordinate lists start empty, are set to null by ResetLayoutData on every
        /// layout pass, and are expected to be refilled by subclasses through _setXs and _setYs.
        /// </summary>
        protected System.Collections.Generic.List<double> xValues;
        protected System.Collections.Generic.List<double> yValues;
        protected IShape backgroundShapeValue;
        protected TooltipOption tooltipModel;
        private bool floated;
        protected abstract System.Collections.Generic.List<IPoint> CreateAdornerLocations();
        public abstract IShape _shape();
        public abstract IElementView parent { get; }
        public abstract ILabelBase Text { get; }
        public abstract TooltipOption tooltip { get; }
        public abstract IPlotViewBase _getPlotView();
        /// <summary>
        /// The constructor ends with CreatePointLayoutView, which calls the abstract _getPlotView
        /// through GetPlotDefinition; that override therefore runs before the subclass constructor
        /// body and must work without state set there.
        /// </summary>
        public PlotElement(T0 a, T1 b, IPointStyleBuilder c) : base(a)
        {
            this._animationVisible = ChartDataLoader.GetIntValue(1) != 0;
            this._scale = ChartDataLoader.GetDoubleValue(1);
            this._externalStyle = null;
            this._floated = ChartDataLoader.GetIntValue(0) != 0;
            this.xValues = new System.Collections.Generic.List<double>();
            this.yValues = new System.Collections.Generic.List<double>();
            this.model = b;
            // When no style builder is given, a StyleApplierBase is created with a flag read from
            // ChartDataLoader and no further argument.
            this.styleBuilder = c != null ? c : new StyleApplierBase<IChartPointView>(ChartDataLoader.GetIntValue(0) != 0, null);
            this.legendLightness = default(double?);
            this.legendFiltered = ChartDataLoader.GetIntValue(0) != 0;
            // This must stay last, because the point layout view receives this instance and reads
            // the plot definition.
            this.pointLayoutView = this.CreatePointLayoutView();
        }
        /// <summary>
        /// The setter calls OnLegendFilteredChanged only when the value really changes, so
        /// assigning the same value twice raises one notification at most.
        /// </summary>
        public bool _legendFiltered
        {
            get
            {
                return this.legendFiltered;
            }
            set
            {
                if (this.legendFiltered != value)
                {
                    this.legendFiltered = value;
                    this.OnLegendFilteredChanged(value);
                }
            }
        }
        /// <summary>
        /// Hook for subclasses to react to legend filtering; the base does nothing.
        /// </summary>
        protected virtual void OnLegendFilteredChanged(bool a)
        {
        }
        /// <summary>
        /// Drops the cached adorner locations so that the next _getAdornerLocations call rebuilds
        /// them, for example after the geometry has changed.
        /// </summary>
        protected void ResetAdornerLocations()
        {
            this.adornerLocations = null;
        }
        protected IPlotDefinition2 GetPlotDefinition()
        {
            return this._getPlotView()._getDefinition();
        }
        /// <summary>
        /// The default suffix is a constant serialized string, so points that don't override it get
        /// the same id as others in the same plot view.
        /// </summary>
        protected virtual string CreateIdSuffix()
        {
            return PolygonHelper.SerializeValue(TextResources.DecodeText("[`B^tMtwngyȳ~ƹ|ʣÿ", 60474));
        }
        public IStyle2 _externalStyle
        {
            get
            {
                return this.externalStyle;
            }
            set
            {
                this.externalStyle = value;
            }
        }
        public double _scale
        {
            get
            {
                return this.scale;
            }
            set
            {
                this.scale = value;
            }
        }
        public virtual System.Collections.Generic.List<double> _getXs()
        {
            return this.xValues;
        }
        public void _setXs(System.Collections.Generic.List<double> a)
        {
            this.xValues = a;
        }
        public virtual System.Collections.Generic.List<double> _getYs()
        {
            return this.yValues;
        }
        public void _setYs(System.Collections.Generic.List<double> a)
        {
            this.yValues = a;
        }
        public bool _floated
        {
            get
            {
                return this.floated;
            }
            set
            {
                this.floated = value;
            }
        }
        protected void OnHoverChanged()
        {
        }
        protected void OnSelectedChanged()
        {
        }
        /// <summary>
        /// Copies the id of another point view; since the field is now set, GetId returns it as is
        /// and never builds its own.
        /// </summary>
        public void cloneId(IChartPointView a)
        {
            this.id = a.GetId();
        }
        public IKeyedValueAccessor _modelProxy()
        {
            return this.modelProxy;
        }
        public virtual AttachmentAgentManager _getAttachmentAgentManager()
        {
            return default(AttachmentAgentManager);
        }
        /// <summary>
        /// Creates the data label lazily through CreateDataLabel and caches it; the base factory
        /// returns null.
        /// </summary>
        public ITextHolder _dataLabel()
        {
            if (this.dataLabelText == null)
            {
                this.dataLabelText = this.CreateDataLabel();
            }
            return this.dataLabelText;
        }
        protected virtual ITextHolder CreateDataLabel()
        {
            return default(ITextHolder);
        }
        /// <summary>
        /// Returns the template of the Text option, or null when either the option or its template
        /// is missing.
        /// </summary>
        protected string GetTemplateText()
        {
            ILabelBase a = this.Text;
            return a != null && a.template != null ? a.template : default(string);
        }
        /// <summary>
        /// Builds one template section for each distinct field name, in input order, and joins them
        /// with a separator string. The first encoding with a given name supplies the format; later
        /// duplicates are skipped. For example, encodings named A, B, A give two sections, A and B,
        /// using the format of the first A. An empty list gives the join of no items.
        /// </summary>
        protected virtual string BuildLegendTemplate(System.Collections.Generic.List<IAggregatedFieldEncoding> a)
        {
            var defaultFormat = default(string);
            var templates = new System.Collections.Generic.List<string>();
            var names = new System.Collections.Generic.List<string>();
            foreach (var b in a)
            {
                var name = b._getFieldDefinition()._dataField._name;
                if (!ArrayExtensions.AnyMatch<string>(names, (string c) => c == name))
                {
                    defaultFormat = b._getFieldDefinition()._format;
                    // This passes a different ChartDataLoader flag to getTemplateValueSection than
                    // BuildTooltipTemplate does, which is the only difference between the two
                    // builders apart from the separator.
                    ArrayExtensions.Push<string>(templates, new string[] { TemplateStringHelper.getTemplateValueSection(name, defaultFormat, ChartDataLoader.GetIntValue(0) != 0) });
                    ArrayExtensions.Push<string>(names, new string[] { name });
                }
            }
            return ArrayExtensions.Join<string>(templates, TextResources.DecodeText("Ő͐*ʦ_^̿˩̒𗂴␼", 57411));
        }
        /// <summary>
        /// Serves as both getter and setter: a non-null argument replaces the stored view, and a
        /// null one only reads it, so the view can't be cleared this way.
        /// </summary>
        public ILabelView _dataLabelView(ILabelView a = null)
        {
            if (a != null)
            {
                this.dataLabelView = a;
            }
            return this.dataLabelView;
        }
        public virtual IShape _backgroundShape()
        {
            return this.backgroundShapeValue;
        }
        /// <summary>
        /// Returns the per-point style only if it exists and reports a change; otherwise null,
        /// which sends the _getStyle* lookups on to the plot configuration.
        /// </summary>
        public IMarkerStyle _internalStyle()
        {
            return this.internalStyle != null && this.internalStyle._isChanged() ? this.internalStyle : default(IMarkerStyle);
        }
        public IMarkerStyle _internalSelectedStyle()
        {
            return this.internalSelectedStyle != null && this.internalSelectedStyle._isChanged() ? this.internalSelectedStyle : default(IMarkerStyle);
        }
        public IMarkerStyle _internalUnselectedStyle()
        {
            return this.internalUnselectedStyle != null && this.internalUnselectedStyle._isChanged() ? this.internalUnselectedStyle : default(IMarkerStyle);
        }
        /// <summary>
        /// Applies the stored external style onto the given style a through StyleBuilder.
        /// </summary>
        protected virtual void ApplyExternalStyle(IStyle2 a)
        {
            StyleBuilder._applyAllStyle(a, this._externalStyle);
        }
        /// <summary>
        /// Builds the render style in layers on a fresh style: the base point style, then either
        /// the selected or the unselected style, then the hover style. Selection layers are built
        /// only when the render state says the plot area has a selection. The selected layer is
        /// used when this point is selected or the render state marks it as selected, and the
        /// unselected layer otherwise. For example, a hovered point with no selection in the plot
        /// area gets only the base and hover layers, and the two selection layers stay null.
        /// </summary>
        public virtual IStyle2 _calculateStyle(IRenderState a)
        {
            var pointStyle = this.styleBuilder._buildPointStyle(this);
            var selectedPointStyle = default(IStyle2);
            var unselectedPointStyle = default(IStyle2);
            var result = default(IStyle2);
            var hoverPointStyle = default(IStyle2);
            if (a.hasSelectionInPlotArea)
            {
                if (this._isSelected() || a.selected)
                {
                    // The selected layer also receives the selected style given through the API in
                    // the render state.
                    selectedPointStyle = this.styleBuilder._buildSelectedPointStyle(this, a.apiSelectedStyle);
                }
                else
                {
                    unselectedPointStyle = this.styleBuilder._buildUnselectedPointStyle(this);
                }
            }
            if (this._isHover()) hoverPointStyle = this.styleBuilder._buildHoverPointStyle(this);
            result = StyleBuilder._buildStyle();
            StyleBuilder._applyAllStyle(result, pointStyle);
            StyleBuilder._applyAllStyle(result, selectedPointStyle);
            StyleBuilder._applyAllStyle(result, unselectedPointStyle);
            StyleBuilder._applyAllStyle(result, hoverPointStyle);
            return result;
        }
        /// <summary>
        /// Produces tooltip content only when the HTML from _createTooltipHtmlContent is longer
        /// than the ChartDataLoader threshold. The base HTML factory returns null, so the base
        /// class gives no tooltip. The tooltip style is built even when no content results.
        /// </summary>
        public virtual global::TooltipContent _tooltipContent()
        {
            var htmlContent = this._createTooltipHtmlContent(this.tooltip);
            var style = this.CreateTooltipStyle();
            return htmlContent != null && htmlContent.Length > ChartDataLoader.GetIntValue(0) ? new StyledLabel(htmlContent, style) : default(global::TooltipContent);
        }
        public virtual string _createTooltipHtmlContent(TooltipOption a)
        {
            return default(string);
        }
        /// <summary>
        /// Accepts the tooltip template only when the option exists, its scope equals one specific
        /// constant, and the template is longer than the ChartDataLoader threshold; otherwise it
        /// returns null.
        /// </summary>
        protected string GetTooltipTemplate(TooltipOption a)
        {
            return a != null && a.scope == TextResources.DecodeText("@\"", 59279) && a.template != null && a.template.Length > ChartDataLoader.GetIntValue(0) ? a.template : default(string);
        }
        /// <summary>
        /// Same de-duplication by field name as BuildLegendTemplate: the first occurrence of a name
        /// supplies the format. It uses its own flag and separator.
        /// </summary>
        protected virtual string BuildTooltipTemplate(System.Collections.Generic.List<IAggregatedFieldEncoding> a)
        {
            var defaultFormat = default(string);
            var templates = new System.Collections.Generic.List<string>();
            var names = new System.Collections.Generic.List<string>();
            foreach (var b in a)
            {
                var name = b._getFieldDefinition()._dataField._name;
                if (!ArrayExtensions.AnyMatch<string>(names, (string c) => c == name))
                {
                    defaultFormat = b._getFieldDefinition()._format;
                    ArrayExtensions.Push<string>(templates, new string[] { TemplateStringHelper.getTemplateValueSection(name, defaultFormat, ChartDataLoader.GetIntValue(1) != 0) });
                    ArrayExtensions.Push<string>(names, new string[] { name });
                }
            }
            return ArrayExtensions.Join<string>(templates, TextResources.DecodeText("\u0004!$̹\"ʚƚӍ݀\u09eb", 58358));
        }
        /// <summary>
        /// Starts from a clone of the default text style and applies options in a fixed order: the
        /// data-view fill, line and text styles, then the tooltip's fill and line, then the plot's
        /// text style, and finally the tooltip's text style. Options applied later are applied on
        /// top. The tooltip property is used without a null check here.
        /// </summary>
        protected IStyle2 CreateTooltipStyle()
        {
            var styleResult = ShapeStyleCloner._styleCloneMaker._cloneOf(BorderStyles._defaultTextStyle());
            var tooltipUiDataSource = this.GetPlotDefinition()._getDvConfigOption();
            ChartOptionConverter._applyFillStyleFromStyleOption(styleResult, tooltipUiDataSource.style);
            ChartOptionConverter._applyLineStyleFromStyleOption(styleResult, tooltipUiDataSource.style);
            ChartOptionConverter._applyTextStyleOption(styleResult, tooltipUiDataSource.textStyle);
            ChartOptionConverter._applyFillStyleFromStyleOption(styleResult, this.tooltip.style);
            ChartOptionConverter._applyLineStyleFromStyleOption(styleResult, this.tooltip.style);
            ChartOptionConverter._applyTextStyleOption(styleResult, this.GetPlotDefinition()._plotConfigOption.textStyle);
            ChartOptionConverter._applyTextStyleOption(styleResult, this.tooltip.textStyle);
            return styleResult;
        }
        /// <summary>
        /// In the base class, hit testing ignores the point and returns a constant flag from
        /// ChartDataLoader; subclasses override it with real geometry.
        /// </summary>
        public virtual bool contains(IPoint a)
        {
            return ChartDataLoader.GetIntValue(1) != 0;
        }
        /// <summary>
        /// Returns a point layout view only when the plot definition provides a point layout list
        /// definition, and null otherwise.
        /// </summary>
        private PointLayoutView CreatePointLayoutView()
        {
            var pointLayoutListDefinition = this.GetPlotDefinition()._pointLayoutListDefinition;
            return pointLayoutListDefinition != null ? new PointLayoutView(this, pointLayoutListDefinition) : default(PointLayoutView);
        }
        /// <summary>
        /// Subclasses provide the rectangle that is passed to the point layout view; the base
        /// returns null, which makes _layout skip that view.
        /// </summary>
        protected virtual IRectangle CreateLayoutInfo()
        {
            return default(IRectangle);
        }
        public IDataLabelContent _pointLayoutListView()
        {
            return this.pointLayoutView;
        }
        /// <summary>
        /// Sets both coordinate lists to null, not to empty lists, so callers of _getXs or _getYs
        /// can see null after a layout pass unless a subclass sets them again.
        /// </summary>
        protected virtual void ResetLayoutData(IRenderSurface a, IRenderState b)
        {
            this.xValues = default(System.Collections.Generic.List<double>);
            this.yValues = default(System.Collections.Generic.List<double>);
        }
        /// <summary>
        /// Renders the point layout view after the element's own rendering, if one exists.
        /// </summary>
        protected override void RenderAfter(IRenderSurface a, IRenderState b)
        {
            if (this.pointLayoutView != null)
            {
                this.pointLayoutView._render(a, b);
            }
        }
        public virtual ILabelView _createDataLabelView(DataLabelOptions2 a)
        {
            return default(ILabelView);
        }
        /// <summary>
        /// Resolves the symbol size in order: the point's own style when it has changed and has a
        /// size, then the plot configuration style, then a default double read from
        /// ChartDataLoader. For example, with an unchanged point style and a plot style size of 8,
        /// the result is 8.
        /// </summary>
        public virtual double _getStyleSymbolSize()
        {
            var styleOption = this._internalStyle();
            if (styleOption != null && styleOption.symbolSize.HasValue)
            {
                return (double)styleOption.symbolSize.Value;
            }
            styleOption = this.GetPlotDefinition()._plotConfigOption.style;
            if (styleOption != null && styleOption.symbolSize.HasValue)
            {
                return (double)styleOption.symbolSize.Value;
            }
            return ChartDataLoader.GetDoubleValue(36);
        }
        /// <summary>
        /// Same chain as the symbol size, but an empty shape string counts as unset at each level,
        /// and the result is null when neither level has a shape.
        /// </summary>
        public virtual string _getStyleSymbolShape()
        {
            var styleOption = this._internalStyle();
            if (styleOption != null && styleOption.symbolShape != null && styleOption.symbolShape != "")
            {
                return styleOption.symbolShape;
            }
            styleOption = this.GetPlotDefinition()._plotConfigOption.style;
            if (styleOption != null && styleOption.symbolShape != null && styleOption.symbolShape != "")
            {
                return styleOption.symbolShape;
            }
            return default(string);
        }
        /// <summary>
        /// Background color chain: the changed per-point style, then the plot configuration style,
        /// then null.
        /// </summary>
        public virtual IColorOption _getStyleBackgroundColor()
        {
            var styleOption = this._internalStyle();
            if (styleOption != null && styleOption.backgroundColor != null)
            {
                return styleOption.backgroundColor;
            }
            styleOption = this.GetPlotDefinition()._plotConfigOption.style;
            if (styleOption != null && styleOption.backgroundColor != null)
            {
                return styleOption.backgroundColor;
            }
            return default(IColorOption);
        }
        /// <summary>
        /// Three-level chain for the selected background: the changed per-point selected style,
        /// then the data-view selected style, then the plot selected style, then null.
        /// </summary>
        public IColorOption _getSelectedStyleBackgroundColor()
        {
            var styleOption = this._internalSelectedStyle();
            if (styleOption != null && styleOption.backgroundColor != null)
            {
                return styleOption.backgroundColor;
            }
            styleOption = this.GetPlotDefinition()._getDvConfigOption().selectedStyle;
            if (styleOption != null && styleOption.backgroundColor != null)
            {
                return styleOption.backgroundColor;
            }
            styleOption = this.GetPlotDefinition()._plotConfigOption.selectedStyle;
            if (styleOption != null && styleOption.backgroundColor != null)
            {
                return styleOption.backgroundColor;
            }
            return default(IColorOption);
        }
        /// <summary>
        /// Same three-level order as the selected variant, using the unselected styles.
        /// </summary>
        public IColorOption _getUnselectedStyleBackgroundColor()
        {
            var styleOption = this._internalUnselectedStyle();
            if (styleOption != null && styleOption.backgroundColor != null)
            {
                return styleOption.backgroundColor;
            }
            styleOption = this.GetPlotDefinition()._getDvConfigOption().unselectedStyle;
            if (styleOption != null && styleOption.backgroundColor != null)
            {
                return styleOption.backgroundColor;
            }
            styleOption = this.GetPlotDefinition()._plotConfigOption.unselectedStyle;
            if (styleOption != null && styleOption.backgroundColor != null)
            {
                return styleOption.backgroundColor;
            }
            return default(IColorOption);
        }
        /// <summary>
        /// The stroke width comes from the changed per-point style, then the plot configuration
        /// style, then null.
        /// </summary>
        public virtual IMargins _getStyleStrokeWidth()
        {
            var styleOption = this._internalStyle();
            if (styleOption != null && styleOption.strokeWidth != null)
            {
                return styleOption.strokeWidth;
            }
            styleOption = this.GetPlotDefinition()._plotConfigOption.style;
            if (styleOption != null && styleOption.strokeWidth != null)
            {
                return styleOption.strokeWidth;
            }
            return default(IMargins);
        }
        /// <summary>
        /// The selected stroke width uses the same three-level chain as the selected background
        /// color.
        /// </summary>
        public IMargins _getSelectedStyleStrokeWidth()
        {
            var styleOption = this._internalSelectedStyle();
            if (styleOption != null && styleOption.strokeWidth != null)
            {
                return styleOption.strokeWidth;
            }
            styleOption = this.GetPlotDefinition()._getDvConfigOption().selectedStyle;
            if (styleOption != null && styleOption.strokeWidth != null)
            {
                return styleOption.strokeWidth;
            }
            styleOption = this.GetPlotDefinition()._plotConfigOption.selectedStyle;
            if (styleOption != null && styleOption.strokeWidth != null)
            {
                return styleOption.strokeWidth;
            }
            return default(IMargins);
        }
        /// <summary>
        /// The unselected stroke width uses the same three-level chain as the unselected background
        /// color.
        /// </summary>
        public IMargins _getUnselectedStyleStrokeWidth()
        {
            var styleOption = this._internalUnselectedStyle();
            if (styleOption != null && styleOption.strokeWidth != null)
            {
                return styleOption.strokeWidth;
            }
            styleOption = this.GetPlotDefinition()._getDvConfigOption().unselectedStyle;
            if (styleOption != null && styleOption.strokeWidth != null)
            {
                return styleOption.strokeWidth;
            }
            styleOption = this.GetPlotDefinition()._plotConfigOption.unselectedStyle;
            if (styleOption != null && styleOption.strokeWidth != null)
            {
                return styleOption.strokeWidth;
            }
            return default(IMargins);
        }
        /// <summary>
        /// Delegates to the builder's point color builder, passing this view.
        /// </summary>
        public IColor _getPointColor()
        {
            return this.styleBuilder._pointColorBuilder._buildColor(this);
        }
        /// <summary>
        /// Splits text into lines on the newline string and replaces each line with the
        /// concatenated values of its parsed format tokens, so that only the token values remain.
        /// Null input gives an empty list. The loop start and step are read from ChartDataLoader.
        /// </summary>
        public System.Collections.Generic.List<string> _toLines(string a)
        {
            var lines = new System.Collections.Generic.List<string>();
            if (a != null)
            {
                lines = StringExtensions.split(a, TextResources.DecodeText("\n", 57906));
                for (var result = ChartDataLoader.GetIntValue(0); result < lines.Count; result += ChartDataLoader.GetIntValue(1))
                {
                    var spans = FormatToken._parse(ArrayExtensions.Get<string>(lines, result));
                    var work = "";
                    foreach (var span in spans)
                    {
                        work += span.value;
                    }
                    ArrayExtensions.Set<string>(lines, result, work);
                }
            }
            return lines;
        }
        /// <summary>
        /// Converts text to HTML with one builder line per newline-separated line, each filled with
        /// that line's parsed format tokens. Input that is null, or whose trimmed length does not
        /// exceed the ChartDataLoader threshold, gives an empty string.
        /// </summary>
        public string ToHtml(string a)
        {
            if (a != null && StringExtensions.trim(a).Length > ChartDataLoader.GetIntValue(0))
            {
                var lines = StringExtensions.split(a, TextResources.DecodeText("\n", 59036));
                var builder = new HtmlBuilder();
                foreach (var line in lines)
                {
                    builder._startLine();
                    foreach (var node in FormatToken._parse(line))
                    {
                        builder._append(node);
                    }
                    builder._endLine();
                }
                return builder.ToHtml();
            }
            return "";
        }
        /// <summary>
        /// Returns this point as the tooltip host only when the coordinates hit it and tooltip
        /// content exists; this builds the full tooltip content just to test that.
        /// </summary>
        public ITooltipContentHost queryRelatedTooltipViewModel(double a, double b)
        {
            return this.contains(new Point2D(a, b)) && this._tooltipContent() != null ? this : default(ITooltipContentHost);
        }

        /// <summary>
        /// The element type is a ChartDataLoader integer cast to the ElementType enum; subclasses
        /// may override it.
        /// </summary>
        public virtual GrapeCity.DataVisualization.Options.ElementType ElementType
        {
            get
            {
                return (GrapeCity.DataVisualization.Options.ElementType)ChartDataLoader.GetIntValue(19);
            }
        }
        /// <summary>
        /// Without a model, a new empty list is returned on each call, while Items returns null in
        /// the same case.
        /// </summary>
        public System.Collections.Generic.List<object> items
        {
            get
            {
                return (object)this.model == null ? new System.Collections.Generic.List<object>() : this.model._dataSlices._items;
            }
        }
        public System.Collections.Generic.Dictionary<string, AggregateValue> Items
        {
            get
            {
                return (object)this.model == null ? default(System.Collections.Generic.Dictionary<string, AggregateValue>) : this.model.Values();
            }
        }
        public IPlotModel plot
        {
            get
            {
                return PlotViewConverter._toPlotModel(this._getPlotView());
            }
        }
        /// <summary>
        /// Walks the whole plot area of the data view, not only this point's plot, collects the
        /// models of all plot views in each layout view, and skips views that convert to null.
        /// </summary>
        public System.Collections.Generic.List<IPlotModel> plots
        {
            get
            {
                var result = new System.Collections.Generic.List<IPlotModel>();
                this._getPlotView()._getLayoutView()._getPlotAreaView().GetDvView()._traversePlotAreaView<IEventState>((IPlotView2 layoutView, IEventState layer) =>
                {
                    foreach (var plotView in layoutView._getLayoutViews())
                    {
                        foreach (var pv in plotView._findAllPlotViews())
                        {
                            var plotModel = PlotViewConverter._toPlotModel(pv);
                            if (plotModel != null)
                            {
                                ArrayExtensions.Push<IPlotModel>(result, new IPlotModel[] { plotModel });
                            }
                        }
                    }
                }, null);
                return result;
            }
        }
        /// <summary>
        /// Converts the plot area view of this point's layout view into a model.
        /// </summary>
        public IPlotAreaModel plotArea
        {
            get
            {
                return PlotAreaConverters._toPlotAreaModel(this._getPlotView()._getLayoutView()._getPlotAreaView());
            }
        }
        /// <summary>
        /// Returns the data label view only when it also implements ILabelElement, and null
        /// otherwise.
        /// </summary>
        public virtual ILabelElement dataLabel
        {
            get
            {
                var result = this._dataLabelView();
                return result != null && (object)result is ILabelElement ? (object)result as ILabelElement : default(ILabelElement);
            }
        }
        /// <summary>
        /// Reading this creates the per-point style; it still has no effect through _internalStyle
        /// until it reports a change.
        /// </summary>
        public IMarkerStyle style
        {
            get
            {
                if (this.internalStyle == null)
                {
                    this.internalStyle = this.CreateDataPointStyleOption();
                }
                return this.internalStyle;
            }
        }
        /// <summary>
        /// The per-point style is seeded from the plot configuration style.
        /// </summary>
        protected virtual ChartSeriesStyle CreateDataPointStyleOption()
        {
            return new ChartSeriesStyle(this.GetPlotDefinition()._plotConfigOption.style);
        }
        /// <summary>
        /// On first access, builds the selection option from the data-view selected style, merges
        /// the plot selected style into it, and caches the result.
        /// </summary>
        public ISelectionStyleOption selectedStyle
        {
            get
            {
                var result = default(SelectionStyleOption);
                if (this.internalSelectedStyle == null)
                {
                    result = new SelectionStyleOption(this.GetPlotDefinition()._getDvConfigOption().selectedStyle);
                    StyleOptionMerger._mergeToInternalSelectionStyleOption(result, this.GetPlotDefinition()._plotConfigOption.selectedStyle);
                    this.internalSelectedStyle = result;
                }
                return this.internalSelectedStyle;
            }
        }
        /// <summary>
        /// Built the same way as selectedStyle, from the unselected styles.
        /// </summary>
        public ISelectionStyleOption unselectedStyle
        {
            get
            {
                var result = default(SelectionStyleOption);
                if (this.internalUnselectedStyle == null)
                {
                    result = new SelectionStyleOption(this.GetPlotDefinition()._getDvConfigOption().unselectedStyle);
                    StyleOptionMerger._mergeToInternalSelectionStyleOption(result, this.GetPlotDefinition()._plotConfigOption.unselectedStyle);
                    this.internalUnselectedStyle = result;
                }
                return this.internalUnselectedStyle;
            }
        }
        /// <summary>
        /// Wraps the single shape from _shape in a new list on each access.
        /// </summary>
        public System.Collections.Generic.List<IShape> shapes
        {
            get
            {
                return new System.Collections.Generic.List<IShape>()    {
                    this._shape()
                };
            }
        }
        /// <summary>
        /// Returns this instance for a fixed set of interface keys. One key lazily creates a
        /// tooltip HTML provider, but only when a model exists, and returns null otherwise. Another
        /// key lazily creates an expression context. Any other key goes to the base implementation.
        /// </summary>
        public override IInterfaceQuery queryInterface(string a)
        {
            if (a == TextResources.DecodeText("❎☎⌨ℹ₉┵││➷Ṿİʨ通╰✪◲♈ἆ☡", 62512) || a == TextResources.DecodeText("☞∸ⅹ←⇂⚇⚼♟⛞➷Ṿİʨ", 59542) || a == TextResources.DecodeText("∺Ɉʤ˖υ♿╟┐➶₋ḗʨ", 57449) || a == TextResources.DecodeText("∼ɇʨͬ⇼❖➾┶╦❳ẏʨⲜ", 60068) || a == TextResources.DecodeText("♆ȇʨͬ⇼❖➾┶╦❳ẏʨⲜ", 58524) || a == TextResources.DecodeText("␵ȃʤ˖υ♿╟┐➶₋ẞʨ", 60167) || a == TextResources.DecodeText("∨ɇʨͬ⇼❖➾┶╦❳ẏʨↂ", 59113))
            {
                return this;
            }
            if (a == TextResources.DecodeText("☻Əʤ⅟⍡┨℉Ḏ⍥⸶◗┄", 59273))
            {
                if ((object)this.model != null)
                {
                    if (this.htmlProvider == null)
                    {
                        this.htmlProvider = new TooltipContent2(this);
                    }
                    return this.htmlProvider;
                }
                return default(IInterfaceQuery);
            }
            if (a == TextResources.DecodeText("␖ȇʬ⥽⛥⍝◇▴┶◫⦯Ẕɍ⣗", 57394))
            {
                if (this.modelProxy == null)
                {
                    this.modelProxy = new ExpressionContext2(this);
                }
                return this.modelProxy;
            }
            return base.queryInterface(a);
        }
        /// <summary>
        /// Order matters: the coordinate lists are cleared first, then the subclass builds the
        /// layout rectangle, and the point layout view is laid out only when both the view and that
        /// rectangle exist.
        /// </summary>
        public void _layout(IRenderSurface a, IRenderState b)
        {
            this.ResetLayoutData(a, b);
            var itemLayout = this.CreateLayoutInfo();
            if (this.pointLayoutView != null && itemLayout != null)
            {
                this.pointLayoutView._layout(a, itemLayout, b);
            }
        }
        public ILabelBase _getTextOption()
        {
            return this.Text;
        }
        /// <summary>
        /// When there is no model or the model isn't filtered, the legend filter flag decides; a
        /// filtered model returns a constant flag from ChartDataLoader.
        /// </summary>
        public virtual bool _isFiltered()
        {
            return (object)this.model == null || !this.model._filtered ? this._legendFiltered : ChartDataLoader.GetIntValue(1) != 0;
        }
        public bool _isEmptyModel()
        {
            return (object)this.model == null;
        }
        /// <summary>
        /// Returns null when there is no model or no aggregate is given.
        /// </summary>
        public AggregateValue _getAggregateValue(IFieldDefinition a, GrapeCity.DataVisualization.Options.Aggregate? b)
        {
            return (object)this.model != null && b.HasValue ? this.model._getAggregateValue(a, b.Value) : default(AggregateValue);
        }
        public ISlice _dataSlices
        {
            get
            {
                return (object)this.model == null ? default(ISlice) : this.model._dataSlices;
            }
        }
        /// <summary>
        /// Without a model, the index is a default double read from ChartDataLoader.
        /// </summary>
        public double _dataIndex
        {
            get
            {
                return (object)this.model == null ? ChartDataLoader.GetDoubleValue(26) : this.model._dataIndex;
            }
        }
        public bool _isHover()
        {
            return this.isHover;
        }
        /// <summary>
        /// Changes the hover state and calls OnHoverChanged only when the value differs from the
        /// current one.
        /// </summary>
        public void _updateHover(bool a)
        {
            if (this.isHover != a)
            {
                this.isHover = a;
                this.OnHoverChanged();
            }
        }
        /// <summary>
        /// Builds the adorner locations lazily through the subclass and caches them until
        /// ResetAdornerLocations is called.
        /// </summary>
        public virtual System.Collections.Generic.List<IPoint> _getAdornerLocations()
        {
            if (this.adornerLocations == null)
            {
                this.adornerLocations = this.CreateAdornerLocations();
            }
            return this.adornerLocations;
        }
        public bool _isSelected()
        {
            return this.isSelected;
        }
        /// <summary>
        /// Changes the selection state and calls OnSelectedChanged only when the value differs.
        /// </summary>
        public void _updateSelected(bool a)
        {
            if (this.isSelected != a)
            {
                this.isSelected = a;
                this.OnSelectedChanged();
            }
        }
        /// <summary>
        /// Built once by appending CreateIdSuffix to the plot view id and then cached, so later
        /// changes to the plot view id aren't picked up.
        /// </summary>
        public string GetId()
        {
            if (this.id == null)
            {
                this.id = this._getPlotView().GetId() + this.CreateIdSuffix();
            }
            return this.id;
        }
        /// <summary>
        /// Lets the rule evaluate itself against this point view.
        /// </summary>
        public void _applyConditionFormattingRule(IConditionalFormattingRule a)
        {
            a._evaluate(this);
        }
        /// <summary>
        /// Hook that runs after the conditional formatting rules have been applied; the base does
        /// nothing.
        /// </summary>
        public virtual void _afterApplyConditionFormattingRules()
        {
        }
        /// <summary>
        /// Returns the same stored legend color as _getLegendColor.
        /// </summary>
        public IColor color
        {
            get
            {
                return this.legendColor;
            }
        }
        public IColor _getLegendColor()
        {
            return this.legendColor;
        }
        public void _setLegendColor(IColor a)
        {
            this.legendColor = a;
        }
        public string _getLegendShape()
        {
            return this.legendShape;
        }
        public void _setLegendShape(string a)
        {
            this.legendShape = a;
        }
        public double? _getLegendSize()
        {
            return this.legendSize;
        }
        public void _setLegendSize(double? a)
        {
            this.legendSize = a;
        }
        public IColor _getLegendBackgroundColor()
        {
            return this.legendBackgroundColor;
        }
        public void _setLegendBackgroundColor(IColor a)
        {
            this.legendBackgroundColor = a;
        }
        public double? _getLegendLightness()
        {
            return this.legendLightness;
        }
        public void _setLegendLightness(double? a)
        {
            this.legendLightness = a;
        }
        /// <summary>
        /// A filtered point returns a constant flag from ChartDataLoader; otherwise the point is
        /// visible only if the base element is visible and the animation visibility flag is set.
        /// </summary>
        public override bool _isVisible()
        {
            if (this._isFiltered())
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            return base._isVisible() ? this._animationVisible : ChartDataLoader.GetIntValue(0) != 0;
        }
        public bool _animationVisible
        {
            get
            {
                return this.animationVisible;
            }
            set
            {
                this.animationVisible = value;
            }
        }
        /// <summary>
        /// Without a model, the getter returns null and the setter is ignored.
        /// </summary>
        public string additionalKind
        {
            get
            {
                return (object)this.model == null ? default(string) : this.model.additionalKind;
            }
            set
            {
                if ((object)this.model != null)
                {
                    this.model.additionalKind = value;
                }
            }
        }
        /// <summary>
        /// A property wrapper over the selection state that goes through _updateSelected, so it
        /// notifies only on a change.
        /// </summary>
        public bool selected
        {
            get
            {
                return this._isSelected();
            }
            set
            {
                this._updateSelected(value);
            }
        }
        /// <summary>
        /// A property wrapper over the hover state that goes through _updateHover.
        /// </summary>
        public bool hover
        {
            get
            {
                return this._isHover();
            }
            set
            {
                this._updateHover(value);
            }
        }
        /// <summary>
        /// Public alias for the _isVisible override, so filtering and animation state apply.
        /// </summary>
        public bool isVisible()
        {
            return this._isVisible();
        }
    }
}
