/*
 * Represents one data point in a Cartesian or polar plot and answers layout, styling, text and
 * identity queries for it. A point is backed by a point model, or by stored x, lower and upper
 * dimension values when the model is null. Layout first calls _resetLayout, then sets display
 * values, the x position and the rectangle. The rectangle is read by the shape, tracker, outline
 * and background methods, so it must be set before they run. Styles fall back from the point to
 * the series, then to the series data model, then to the plot configuration. Labels and tooltips
 * come from templates whose tokens are answered through getTokenValue.
 */
using System.Collections.Generic;
using System.Linq;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal abstract partial class CartesianPointViewBase<TSeriesView, TPointModel> : PlotElement<TSeriesView, TPointModel>, ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider, IDataPointValue, IChartItem, IWaterfallTypeHolder, ITooltipProvider, ITrackerContainer, IContainable, IMarkerView, IRelatedViewQuery<ITrackerContainer>, IPointPathResolver where TSeriesView: ICartesianSeriesView where TPointModel: ICartesianPointDataModel {
        /// <summary>
        /// Computes the points where adorners are placed; CreateAdornerLocations delegates to it
        /// with this view.
        /// </summary>
        private readonly AdornerLocator adornerLocator;
        /// <summary>
        /// Returned unchanged by _overlayItemViews, so callers share this list instead of getting a
        /// copy.
        /// </summary>
        private readonly List<IOverlayView2> overlayItemViews;
        /// <summary>
        /// Explicit x position set by _setXPos; while it is null, _getXPos falls back to the x
        /// value index.
        /// </summary>
        private double? xPos;
        /// <summary>
        /// Per-point label option, filled on the first read of Text and reused after that.
        /// </summary>
        private ILabelBase dataLabelOption;
        /// <summary>
        /// Position of this view in its series' point view list, read by _index and by the previous
        /// and next accessors.
        /// </summary>
        private int pointIndex;
        /// <summary>
        /// Free value exposed through the offset property; nothing else in this class reads it.
        /// </summary>
        private double? offsetValue;
        /// <summary>
        /// Waterfall role of this point; the waterfallType setter marks plot data dirty only when
        /// the value changes.
        /// </summary>
        private string waterfallPointType;
        /// <summary>
        /// Layout-assigned lower or previous value. It is cleared by _resetLayout and takes
        /// precedence over the model's lower value in GetPreviousOrLower.
        /// </summary>
        private double? previousDisplayValue;
        /// <summary>
        /// Layout-assigned main value. It is cleared by _resetLayout and takes precedence over the
        /// model's value or upper bound.
        /// </summary>
        private double? displayValue;
        /// <summary>
        /// X dimension value for a point without a model; it stands in for model._xValue() in id, x
        /// index and legend filtering.
        /// </summary>
        private IDimensionValue xDimensionValue;
        /// <summary>
        /// Lower y dimension value for a model-less range point, updated by
        /// _setPreviousDisplayValue and _resetLayout.
        /// </summary>
        private IDimensionValue lowerDimensionValue;
        /// <summary>
        /// Upper y dimension value for a model-less point, updated by _setDisplayValue and
        /// _resetLayout.
        /// </summary>
        private IDimensionValue upperDimensionValue;
        /// <summary>
        /// Point-level filter flag, combined by OR with the base filter in _isFiltered.
        /// </summary>
        private bool pointFiltered;
        /// <summary>
        /// Layout rectangle in surface coordinates; null until _setRectangle is called.
        /// </summary>
        private IRectangle rectangle;
        /// <summary>
        /// Flag exposed through valueIsOutOfAxesRange; this class only stores it.
        /// </summary>
        private bool outOfAxesRange;
        /// <summary>
        /// How data-scale filtering hid this point, if it did. _isVisible and
        /// ShouldRenderBackground test it; null means not filtered by scale.
        /// </summary>
        private GrapeCity.DataVisualization.Chart._DataScaleFilteredType? dataScaleFilteredType;

        /// <summary>
        /// Adds a value only when the dimension has an encoding definition and its default scale is
        /// not ordinal. Ordinal dimensions are left unchanged, with the same guard as
        /// UpdateDimensionValue.
        /// </summary>
        private void AddDimensionValue(IDimension dimension, IDimensionValue dimensionValue) {
            if (dimension._getDefinition()._getEncodingDefinition() != null) {
                if (dimension._getDefinition()._getDefaultScaleType() != GrapeCity.DataVisualization.Options.ValueScaleType.Ordinal) {
                    dimension._addValue(dimensionValue);
                }
            }
        }

        /// <summary>
        /// Walks series view, then group view, then plot view. Every plot-level lookup in this
        /// class goes through this chain.
        /// </summary>
        protected ICartesianPlotView GetCartesianPlotView() {
            return this.GetCartesianGroupView()._getCartesianPlotView();
        }

        protected ICartesianGroupView GetCartesianGroupView() {
            return this._getCartesianSeriesView()._getCartesianGroupView();
        }

        /// <summary>
        /// True when the plot draws x vertically and y horizontally. Tracker lines, rectangle bands
        /// and polar sectors swap their roles on this flag.
        /// </summary>
        protected bool IsSwappedAxes() {
            return this.GetCartesianPlotView()._isSwapedAxes();
        }

        /// <summary>
        /// Returns the detail (series-splitting) key of the owning series, or null when the series
        /// has no detail value. A null key adds nothing when appended to a string id.
        /// </summary>
        private AggregateValue GetDetailKey() {
            IPointKeyProvider detailValue =
            this._getCartesianSeriesView()._getCartesianSeriesDataModel()._detailValue();
            if (detailValue != null) {
                return detailValue._key();
            }
            return null;
        }

        /// <summary>
        /// Builds a stable id from the category keys, or from the index in the plot when there are
        /// no keys. It then appends the mirror key, raw x value, detail key, y identifier and
        /// aggregate name. The result is prefixed with "#&amp;" and serialized.
        /// </summary>
        protected override string CreateIdSuffix() {
            string id = "";
            TPointModel pointModel = this.model;
            IDimensionValue xValue = (pointModel != null) ? pointModel._xValue() : (this.xDimensionValue);
            // Category keys give an id that does not depend on point order. For keys A and B the
            // loop yields "A#&B": a separator follows each non-null key except the last index.
            if ((this.GetCartesianPlotView()._getCartesianPlotDefinition()._encodingsDefinition._getCartesianCategoryEncodingDefinition() != null) && (xValue.Keys).Count>0) {
                List<AggregateValue> keys = xValue.Keys;
                int count = keys.Count;
                for (int i = 0; i < count; i+=1) {
                    if (ArrayExtensions.Get<AggregateValue>(keys, i) != null) {
                        id += ArrayExtensions.Get<AggregateValue>(keys, i).toString();
                        if (i < count - 1) {
                            id += "#&";
                        }
                    }
                }
            }
            else {
                // Without category keys the id falls back to the position of this view in the
                // plot's point view list, so it changes if the points are reordered.
                id += ObjectExtensions.toString(ArrayExtensions.indexOf<ICartesianPointView>(this.GetCartesianPlotView()._getCartesianPointViews(), this));
            }
            if (this.GetCartesianGroupView() != null) {
                ICartesianGroupDataModel groupDataModel = this.GetCartesianGroupView()._getCartesianGroupDataModel();
                // Mirror groups plot the same data twice, so the mirror dimension key keeps the
                // two copies from sharing an id.
                if (groupDataModel is IMirrorGroupDataModel) {
                    IMirrorGroupDataModel mirrorGroupDataModel = groupDataModel as IMirrorGroupDataModel;
                    id += mirrorGroupDataModel._mirrorDimension()._key();
                }
            }
            id += this._getXValue();
            id += this.GetDetailKey();
            IValueEncoding yValueDefinition = this.GetCartesianGroupView()._getCartesianGroupDataModel()._yValueDefinition();
            id += yValueDefinition._getIdentifier();
            // Two series on the same field with different aggregates, such as Sum and Average,
            // differ only by this suffix.
            if (yValueDefinition is IAggregatedValueEncoding) {
                GrapeCity.DataVisualization.Options.Aggregate? aggregate = (yValueDefinition as
                IAggregatedValueEncoding)._getAggregate();
                if (aggregate != null) {
                    id += ValueConverter.AggregateToString(aggregate.Value);
                }
            }
            return PolygonHelper.SerializeValue("#&" + id);
        }

        protected override List<IPoint> CreateAdornerLocations() {
            return this.adornerLocator._buildAdornerLocations(this);
        }

        public int _index() {
            return this.pointIndex;
        }

        /// <summary>
        /// Returns the per-point label option, built on the first read. That object is what
        /// _cloneOf returns for the plot's data-point label option, and it is cached so later reads
        /// and Text.format see the same instance.
        /// </summary>
        public override ILabelBase Text {
            get {
                if (this.dataLabelOption==null) {
                    this.dataLabelOption = this._getPlotView()._textDefinition()._getDataLabelOptionCloneMarker()._cloneOf(this._getPlotView()._dataPointDataLabelOption());
                }
                return this.dataLabelOption;
            }
        }

        /// <summary>
        /// Same lazy pattern as Text: the plot's data-point tooltip option is passed through the
        /// clone marker once and kept in tooltipModel.
        /// </summary>
        public override TooltipOption tooltip {
            get {
                if (this.tooltipModel==null) {
                    this.tooltipModel = PlotConfigTooltipOptionCloner._plotConfigTooltipOptionCloneMarker._cloneOf(this._getPlotView()._dataPointTooltipOption());
                }
                return this.tooltipModel;
            }
        }

        /// <summary>
        /// Produces a point label only when the plot has text encodings. The template is the user's
        /// template text, or else one built from the encodings. An empty result or empty line list
        /// gives null, so no label is drawn.
        /// </summary>
        protected override ITextHolder CreateDataLabel() {
            List<IAggregatedFieldEncoding> encodings = this._getPlotView()._getDefinition()._getEncodingsDefinition()._textEncodingDefinitions;
            string template = null;
            if (encodings != null && encodings.Count > 0) {
                template = this.GetTemplateText();
                if (template == null) {
                    template = this.BuildLegendTemplate(encodings);
                }
            }
            // A null or empty template means there is nothing to render, so the method returns
            // before parsing.
            if (template==null||template=="") {
                return null;
            }
            TemplateParser parser = TemplateParser._defaultSyntaxEngine();
            ITemplateExpression expression = parser.parse(template);
            List<IPluginConfig> plugins = this.GetPlotDefinition()._plotConfigOption.plugins;
            PluginCollection pluginCollection = this.GetPlotDefinition()._pluginCollection;
            // The field resolver answers field tokens from the text encodings. The format resolver
            // lets the label's own format override the defaults.
            FieldTokenResolver fieldResolver = new FieldTokenResolver(this, encodings, this.GetCartesianPlotView()._stringFormatting(), this);
            FormatOverrideResolver formatResolver = new FormatOverrideResolver(Text.format, this);
            string text = parser.evaluate(expression, (new FormatContext(fieldResolver, this, formatResolver)), plugins, pluginCollection);
            // Evaluated text is split into lines, and PointLabel receives them as separate lines.
            List<string> lines = this._toLines(text);
            if (lines != null && lines.Count > 0) {
                return new PointLabel(lines, this);
            }
            return null;
        }

        /// <summary>
        /// Builds a label template with one section per distinct field name, joined by "#,#". For
        /// encodings Sales, Sales and Profit it yields two sections, and the first Sales encoding's
        /// format is used.
        /// </summary>
        protected override string BuildLegendTemplate(List<IAggregatedFieldEncoding>
        encodings) {
            string format = null;
            List<string> sections = new List<string>();
            List<string> fieldNames = new List<string>();
            foreach (IAggregatedFieldEncoding encoding in encodings) {
                string fieldName = encoding._getFieldDefinition()._dataField._name;
                // Skips repeated fields so a field encoded twice is not printed twice in the
                // label.
                if (ArrayExtensions.AnyMatch<string>(fieldNames, (string name) => name == fieldName)) {
                    continue;
                }
                format = encoding._getFieldDefinition()._format;
                ArrayExtensions.Push<string>(sections, new string[] { TemplateStringHelper.getTemplateValueSection(fieldName, format, false) });
                ArrayExtensions.Push<string>(fieldNames, new string[] { fieldName });
            }
            return ArrayExtensions.Join<string>(sections, "#,#");
        }

        /// <summary>
        /// Builds tooltip HTML in the same way as CreateDataLabel, except that this view acts as
        /// the format resolver and the result is passed through ToHtml. When there are no tooltip
        /// encodings, the template stays null.
        /// </summary>
        public override string _createTooltipHtmlContent(TooltipOption
        tooltipOption) {
            List<IAggregatedFieldEncoding> encodings = this.GetCartesianPlotView()._getCartesianPlotDefinition()._encodingsDefinition._tooltipEncodingDefinitions;
            string template = null;
            if (encodings != null && encodings.Count > 0) {
                template = this.GetTooltipTemplate(tooltipOption);
                if (template == null) {
                    template = this.BuildTooltipTemplate(encodings);
                }
            }
            TemplateParser parser = TemplateParser._defaultSyntaxEngine();
            ITemplateExpression expression = parser.parse(template);
            List<IPluginConfig> plugins = this.GetPlotDefinition()._plotConfigOption.plugins;
            PluginCollection pluginCollection = this.GetPlotDefinition()._pluginCollection;
            FieldTokenResolver fieldResolver = new FieldTokenResolver(this, encodings, this.GetCartesianPlotView()._stringFormatting(), this);
            string html = parser.evaluate(expression, (new FormatContext(fieldResolver, this, this)), plugins, pluginCollection);
            return ToHtml(html);
        }

        /// <summary>
        /// Builds the default tooltip template. "#X#" is placed first for the category, then "#Z#"
        /// for the detail field, then one section per remaining distinct encoded field. With
        /// category Region, detail Year and encodings Region and Sales, the result is
        /// "#X##,##Z##,#" followed by the Sales section.
        /// </summary>
        protected override string BuildTooltipTemplate(List<IAggregatedFieldEncoding> encodings) {
            List<string> sections = new List<string>();
            List<string> fieldNames = new List<string>();
            ICategoryEncodingDefinition categoryDefinition = this.GetCartesianPlotView()._getCartesianPlotDefinition()._encodingsDefinition._getCartesianCategoryEncodingDefinition();
            if (categoryDefinition != null) {
                sections.Add("#X#");
                // Seeding the category and detail field names makes the loop below skip encodings
                // of the same fields, which those leading tokens already show.
                fieldNames.Add(categoryDefinition._dataFieldDefinitions[0]._dataField._name);
            }
            IPointKeyProvider detailValue = this.GetDetailValue();
            if (detailValue != null) {
                sections.Add("#Z#");
                fieldNames.Add(detailValue._definition()._dataFieldDefinition._dataField._name);
            }
            foreach (IAggregatedFieldEncoding encoding in encodings) {
                string fieldName = encoding._getFieldDefinition()._dataField._name;
                if (ArrayExtensions.AnyMatch<string>(fieldNames, (string name) => name == fieldName)) {
                    continue;
                }
                string format = encoding._getFieldDefinition()._format;
                // The final true argument differs from BuildLegendTemplate, which passes false for
                // the same helper.
                ArrayExtensions.Push<string>(sections, new string[] { TemplateStringHelper.getTemplateValueSection(fieldName, format, true) });
                ArrayExtensions.Push<string>(fieldNames, new string[] { fieldName });
            }
            return ArrayExtensions.Join<string>(sections, "#,#");
        }

        /// <summary>
        /// Starts from the plot configuration style, then merges the series style on top, so series
        /// settings win where both are set.
        /// </summary>
        protected override ChartSeriesStyle CreateDataPointStyleOption() {
            ChartSeriesStyle style = new ChartSeriesStyle(this.GetPlotDefinition()._plotConfigOption.style);
            ICartesianSeriesDataModel seriesDataModel = this._getCartesianSeriesView()._getCartesianSeriesDataModel();
            StyleOptionMerger._mergeToInternalDataPointStyleOption(style, seriesDataModel._seriesStyle());
            return style;
        }

        /// <summary>
        /// Returns the explicit position when one is set, otherwise the numeric x value index. With
        /// no position set, the point needs an x value index, because .Value on a null double?
        /// throws InvalidOperationException.
        /// </summary>
        public double _getXPos() {
            if (!this.xPos.HasValue) {
                return (double)this._getXValueIndex().Value;
            }
            return this.xPos.Value;
        }

        public void _setXPos(double position) {
            this.xPos = position;
        }

        public List<IOverlayView2> _overlayItemViews() {
            return this.overlayItemViews;
        }

        /// <summary>
        /// Creates a new manager on each call, holding a single overlay agent bound to this view.
        /// </summary>
        public override AttachmentAgentManager _getAttachmentAgentManager() {
            return new AttachmentAgentManager(new AttachmentAgent[] { new OverlayRectAgent(this) });
        }

        public bool _reversed() {
            return (this._getPlotView() as ICartesianPlotView)._reversed();
        }

        /// <summary>
        /// Builds one hit tracker per configured tracker option, skipping options for which
        /// CreateTracker returns null. An empty configuration gives an empty list.
        /// </summary>
        public virtual List<IHitTracker> _tracker() {
            List<IHitTracker> trackers = new List<IHitTracker>();
            foreach (ITracker trackerOption in this.GetPlotDefinition()._plotConfigOption.trackers) {
                IHitTracker tracker = this.CreateTracker(trackerOption);
                if (tracker != null) {
                    ArrayExtensions.Push<IHitTracker>(trackers,  new[] { tracker });
                }
            }
            return trackers;
        }

        /// <summary>
        /// Only the Y tracker type produces a shape here, and only when the x axis view can measure
        /// its plot rectangle. The line passes through the centre of this point's rectangle and
        /// spans the plot area. For a rectangle with left 10 and width 20, the line runs vertically
        /// at x = 20 from plot top to plot bottom.
        /// </summary>
        protected virtual IHitTracker CreateTracker(ITracker trackerOption) {
            if (trackerOption.type != GrapeCity.DataVisualization.Options.TrackerType.None) {
                if (trackerOption.type == GrapeCity.DataVisualization.Options.TrackerType.Y) {
                    IAxisView axisView = this.GetCartesianGroupView()._xAxisView();
                    if (axisView is IAxisLabelMeasure) {
                        IAxisLabelMeasure axisMeasure = axisView as IAxisLabelMeasure;
                        Point2D start;
                        Point2D end;
                        if (!this.IsSwappedAxes()) {
                            double x = this._getRectangle().Left + this._getRectangle().width / 2;
                            start = new Point2D(x, axisMeasure._plotRect().Top);
                            end = new Point2D(x, axisMeasure._plotRect().bottom);
                        }
                        else {
                            double y = this._getRectangle().Top + this._getRectangle().height / 2;
                            start = new Point2D(axisMeasure._plotRect().Left, y);
                            end = new Point2D(axisMeasure._plotRect().right, y);
                        }
                        return new LineShape2(trackerOption, start, end, this._getRectangle());
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Hit test for tracker lookup: returns this view when the point lies inside it, otherwise
        /// null.
        /// </summary>
        public ITrackerContainer _queryRelatedViewModel(double x, double y) {
            Point2D point = new Point2D(x, y);
            if (this.contains(point)) {
                return this;
            }
            return null;
        }

        /// <summary>
        /// Hit shape is the layout rectangle with no rotation, centred on the rectangle centre.
        /// </summary>
        public override IShape _shape() {
            return new RotatedShape(this._getRectangle().center.X, this._getRectangle().center.Y, this._getRectangle().width, this._getRectangle().height, 0);
        }

        /// <summary>
        /// Picks the background fill in this order: the base style colour, then the selected style
        /// colour, then the API selected style colour for a selected point. Unselected points use
        /// the unselected style colour instead. Without a selection in the plot area, only the base
        /// colour applies.
        /// </summary>
        protected IColorOption GetSelectedBackgroundColor(IRenderState renderState) {
            IColorOption backgroundColor = this._getStyleBackgroundColor();
            if (renderState.hasSelectionInPlotArea) {
                if (this._isSelected()) {
                    IColorOption selectedColor = this._getSelectedStyleBackgroundColor();
                    if (selectedColor!=null) {
                        backgroundColor = selectedColor;
                    }
                    // The API selected style is checked last, so its background colour overrides
                    // the style-defined selected colour.
                    IMarkerStyle apiSelectedStyle = renderState.apiSelectedStyle;
                    if (!(apiSelectedStyle==null)) {
                        if (apiSelectedStyle.backgroundColor!=null) {
                            backgroundColor = apiSelectedStyle.backgroundColor;
                        }
                    }
                }
                else {
                    IColorOption unselectedColor = this._getUnselectedStyleBackgroundColor();
                    if (unselectedColor!=null) {
                        backgroundColor = unselectedColor;
                    }
                }
            }
            return backgroundColor;
        }

        /// <summary>
        /// Clears the cached background shape so the next render rebuilds it from the new layout.
        /// </summary>
        protected override void ResetLayoutData(IRenderSurface
        surface, IRenderState renderState) {
            base.ResetLayoutData(surface, renderState);
            this.backgroundShapeValue = null;
        }

        /// <summary>
        /// Builds a band around this point's x scale value: half the minimum distance between x
        /// values on each side, clamped to the axis range, and spanning the whole y axis. For x = 3
        /// with distance 1 the band is 2.5 to 3.5; if the axis minimum is 3 it becomes 3 to 3.5.
        /// </summary>
        protected IShape BuildRectangleShape() {
            IAxisView xAxis = this.GetCartesianGroupView()._xAxisView();
            IAxisView yAxis = this.GetCartesianGroupView()._yAxisView();
            double? minDistance = this.GetCartesianPlotView()._minDistanceInDimensionValues();
            // When the plot reports no minimum distance, one scale unit is used, so each band is
            // one unit wide.
            double distance = minDistance.HasValue ? minDistance.Value : 1;
            double? xScaleValue = this.GetCartesianGroupView()._getXScaleValue(this);
            double rangeStart = MathHelper.max(new double?[] { (xScaleValue.HasValue ? xScaleValue.Value : 0) - distance * 0.5, xAxis._scaleModel._minimum });
            double rangeEnd = MathHelper.min(new double?[] { (xScaleValue.HasValue ? xScaleValue.Value : 0) + distance * 0.5, xAxis._scaleModel._maximum });
            double? x1, x2, y1, y2;
            // With swapped axes the y axis supplies the horizontal extent and the x band becomes
            // the vertical extent.
            if (this.IsSwappedAxes()) {
                x1 = yAxis._scaleModel._value(yAxis._scaleModel._minimum);
                x2 = yAxis._scaleModel._value(yAxis._scaleModel._maximum);
                y1 = xAxis._scaleModel._value(rangeStart);
                y2 = xAxis._scaleModel._value(rangeEnd);
            }
            else {
                x1 = xAxis._scaleModel._value(rangeStart);
                x2 = xAxis._scaleModel._value(rangeEnd);
                y1 = yAxis._scaleModel._value(yAxis._scaleModel._minimum);
                y2 = yAxis._scaleModel._value(yAxis._scaleModel._maximum);
            }
            // If any edge fails to convert to a pixel value, no shape is returned and no
            // background is drawn.
            if (x1.HasValue && x2.HasValue && y1.HasValue && y2.HasValue) {
                return new RotatedShape((x1.Value + x2.Value) / 2, (y1.Value + y2.Value) / 2, MathHelper.abs(x2.Value - x1.Value), MathHelper.abs(y2.Value - y1.Value), 0);
            }
            return null;
        }

        /// <summary>
        /// Polar variant of BuildRectangleShape. Returns null unless both axes are radial layouts.
        /// The x band becomes either an angular wedge or a radial ring.
        /// </summary>
        protected IShape BuildPolarShape() {
            IAxisView xAxis = this.GetCartesianGroupView()._xAxisView();
            IAxisView yAxis = this.GetCartesianGroupView()._yAxisView();
            double? minDistance = this.GetCartesianPlotView()._minDistanceInDimensionValues();
            double distance = minDistance!=null?(double)minDistance:1;
            double? xScaleValue = this.GetCartesianGroupView()._getXScaleValue(this);
            if (!(xAxis is IRadialAxisLayout)||!(yAxis is IRadialAxisLayout)){
                return null;
            }
            IRadialAxisLayout xRadial = xAxis as IRadialAxisLayout;
            IRadialAxisLayout yRadial = yAxis as IRadialAxisLayout;
            IPoint center = new Point2D(yRadial.CenterX, yRadial.CenterY);

            // Swapped: x is angular. The sector covers the full radial range of y and sweeps the
            // angles of the x band, and missing values become 0.
            if (this.IsSwappedAxes()) {
                double? maxValue = yRadial._scaleModel._value(yRadial._scaleModel._maximum);
                double? minValue = yRadial._scaleModel._value(yRadial._scaleModel._minimum);
                double? fromValue = xRadial._scaleModel._value(MathHelper.max(new double?[] { (xScaleValue.HasValue ? xScaleValue.Value : 0) - distance * 0.5, xRadial._scaleModel._minimum }));
                double? toValue = xRadial._scaleModel._value(MathHelper.min(new double?[] { (xScaleValue.HasValue ? xScaleValue.Value : 0) + distance * 0.5, xRadial._scaleModel._maximum }));
                double radius = maxValue.HasValue ? maxValue.Value : 0;
                double innerRadius = minValue.HasValue ? minValue.Value : 0;
                double startAngle = fromValue.HasValue ? fromValue.Value : 0;
                double sweepAngle = (toValue.HasValue ? toValue.Value : 0) - startAngle;
                return new SectorShape(center, radius, innerRadius, startAngle, sweepAngle);
            }
            // Not swapped: x is radial. The ring is centred on the x scale value plus the axis
            // radius offset, is one distance wide, and follows the full y arc from its start angle
            // through its sweep.
            double? outerValue = xRadial._scaleModel._value(MathHelper.min(new double?[] { (xScaleValue.HasValue ? xScaleValue.Value : 0) + xRadial._getRadiusOffset() + distance * 0.5, xRadial._scaleModel._maximum }));
            double? innerValue = xRadial._scaleModel._value(MathHelper.max(new double?[] { (xScaleValue.HasValue ? xScaleValue.Value : 0) + xRadial._getRadiusOffset() - distance * 0.5, xRadial._scaleModel._minimum }));
            double outerRadius = outerValue.HasValue ? outerValue.Value : 0;
            double innerEdge = innerValue.HasValue ? innerValue.Value : 0;
            double arcStart = yRadial._startAngle();
            double arcSweep = yRadial._sweep;
            return new SectorShape(center, outerRadius, innerEdge, arcStart, arcSweep);
        }

        /// <summary>
        /// Fills the background band for this point. Filtered points, and points hidden by category
        /// or detail scale filtering, are skipped. Nothing is drawn when there is neither a legend
        /// colour nor a background colour, or when no shape can be built.
        /// </summary>
        public virtual void _renderBackground(IRenderSurface
        surface, IRenderState renderState) {
            if (!this.ShouldRenderBackground()) {
                return;
            }
            IColor legendColor = this._getLegendBackgroundColor();
            IColorOption backgroundColor = this.GetSelectedBackgroundColor(renderState);
            if (backgroundColor!=null||legendColor!=null) {
                IShape shape = this._backgroundShape();
                if (shape!=null) {
                    // Drawing runs between beginTransform and restoreTransform, so the fill
                    // changes below do not leak to later drawing.
                    surface.beginTransform();
                    // Clears any fill opacity left by earlier drawing before the new fill is
                    // applied.
                    surface.fillOpacity = new double?();
                    if (legendColor!=null) {
                        surface.fill = legendColor;
                    }
                    // The style fill is applied after the legend colour, so it takes precedence
                    // when both exist.
                    if (backgroundColor!=null) {
                        ChartOptionConverter._applyFillOption(surface, backgroundColor);
                    }
                    ICornerRadius borderRadius = this._getStyleBorderRadius();
                    if (shape is RotatedShape) {
                        // Rectangular shapes are converted from centre and size to a top-left
                        // corner and drawn with rounded corners when a radius path can be built.
                        IPath rectanglePath = ChartShapeBuilder._buildRectangleWithBorderRadius(((RotatedShape)shape).center.X - ((RotatedShape)shape).Size.width / 2, (((RotatedShape)shape).center.Y - ((RotatedShape)shape).Size.height / 2), ((RotatedShape)shape).Size.width, ((RotatedShape)shape).Size.height, borderRadius);
                        if (rectanglePath!=null) {
                            surface.drawPath(rectanglePath, GrapeCity.DataVisualization.Options.PathFillType.Nonzero, GrapeCity.DataVisualization.Options.LineCap.Butt, GrapeCity.DataVisualization.Options.LineJoin.Bevel, null, null);
                        }
                        else {
                            surface.drawRect(((RotatedShape)shape).center.X - ((RotatedShape)shape).Size.width / 2, ((RotatedShape)shape).center.Y - ((RotatedShape)shape).Size.height / 2, ((RotatedShape)shape).Size.width, ((RotatedShape)shape).Size.height, null, null);
                        }
                    }
                    else if (shape is SectorShape) {
                        // Sector shapes take the same route: a rounded donut segment when
                        // possible, otherwise a plain donut with the same geometry.
                        IPath donutPath = ChartShapeBuilder._buildDonutSegmentWithBorderRadius(((SectorShape)shape).center.X, ((SectorShape)shape).center.Y, ((SectorShape)shape).radius, ((SectorShape)shape).innerRadius, ((SectorShape)shape).startAngle, ((SectorShape)shape).sweepAngle, borderRadius);
                        if (donutPath!=null) {
                            surface.drawPath(donutPath, GrapeCity.DataVisualization.Options.PathFillType.Nonzero, GrapeCity.DataVisualization.Options.LineCap.Butt, GrapeCity.DataVisualization.Options.LineJoin.Bevel, null, null);
                        }
                        else {
                            surface.drawDonut(((SectorShape)shape).center.X, ((SectorShape)shape).center.Y, ((SectorShape)shape).radius, ((SectorShape)shape).innerRadius, ((SectorShape)shape).startAngle, ((SectorShape)shape).sweepAngle, null, null);
                        }
                    }
                    surface.restoreTransform();
                }
            }
        }

        /// <summary>
        /// Backgrounds stay off for filtered points and for category or detail scale filtering.
        /// Points filtered only by data value still get a background.
        /// </summary>
        private bool ShouldRenderBackground() {
            if (this._isFiltered()) {
                return false;
            }
            GrapeCity.DataVisualization.Chart._DataScaleFilteredType? filteredType = this._dataScaleFilteredType;
            if (filteredType==GrapeCity.DataVisualization.Chart._DataScaleFilteredType.FilteredByCategoryValue) {
                return false;
            }
            else if (filteredType==GrapeCity.DataVisualization.Chart._DataScaleFilteredType.FilteredByDetailsValue) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decides the sign from the display value's main value. When there is no display value,
        /// the plot receives null.
        /// </summary>
        public bool _isPositive() {
            ICartesianPlotView plotView = (this._getPlotView() as ICartesianPlotView);
            double? yValue = new double?();
            var displayValue = this._getDisplayValue();
            if (displayValue!=null) {
                yValue = displayValue.value;
            }
            return plotView._yPositive(yValue);
        }

        /// <summary>
        /// Symbol size falls back from point style, to series view style, to series model style, to
        /// plot style, and defaults to 6 when none sets a size.
        /// </summary>
        public override double _getStyleSymbolSize() {
            IMarkerStyle style = this._internalStyle();
            if (style!=null&&style.symbolSize.HasValue) {
                return (double)style.symbolSize.Value;
            }
            style = this._getCartesianSeriesView()._internalStyle();
            if (style!=null&&style.symbolSize.HasValue) {
                return (double)style.symbolSize.Value;
            }
            style = this._getCartesianSeriesView()._getCartesianSeriesDataModel()._seriesStyle();
            if (style!=null&&style.symbolSize.HasValue) {
                return (double)style.symbolSize.Value;
            }
            style = this.GetPlotDefinition()._plotConfigOption.style;
            if (style!=null&&style.symbolSize.HasValue) {
                return (double)style.symbolSize.Value;
            }
            return 6;
        }

        /// <summary>
        /// Same cascade as symbol size. An empty shape string counts as unset, so the next level is
        /// tried. Null is returned when no level sets a shape.
        /// </summary>
        public override string _getStyleSymbolShape() {
            IMarkerStyle style = this._internalStyle();
            if (style!=null&&style.symbolShape!=null&&style.symbolShape!="") {
                return style.symbolShape;
            }
            style = this._getCartesianSeriesView()._internalStyle();
            if (style!=null&&style.symbolShape!=null&&style.symbolShape!="") {
                return style.symbolShape;
            }
            style = this._getCartesianSeriesView()._getCartesianSeriesDataModel()._seriesStyle();
            if (style!=null&&style.symbolShape!=null&&style.symbolShape!="") {
                return style.symbolShape;
            }
            style = this.GetPlotDefinition()._plotConfigOption.style;
            if (style!=null&&style.symbolShape!=null&&style.symbolShape!="") {
                return style.symbolShape;
            }
            return null;
        }

        /// <summary>
        /// Background colour cascade: the first non-null colour among point, series view, series
        /// model and plot styles.
        /// </summary>
        public override IColorOption _getStyleBackgroundColor() {
            IMarkerStyle style = this._internalStyle();
            if (style!=null&&style.backgroundColor!=null) {
                return style.backgroundColor;
            }
            style = this._getCartesianSeriesView()._internalStyle();
            if (style!=null&&style.backgroundColor!=null) {
                return style.backgroundColor;
            }
            style = this._getCartesianSeriesView()._getCartesianSeriesDataModel()._seriesStyle();
            if (style!=null&&style.backgroundColor!=null) {
                return style.backgroundColor;
            }
            style = this.GetPlotDefinition()._plotConfigOption.style;
            if (style!=null&&style.backgroundColor!=null) {
                return style.backgroundColor;
            }
            return null;
        }

        /// <summary>
        /// Corner radius cascade used when drawing the background. Null lets the shape builders
        /// fall back to plain shapes.
        /// </summary>
        public ICornerRadius _getStyleBorderRadius() {
            IMarkerStyle style = this._internalStyle();
            if (style!=null&&style.borderRadius!=null) {
                return style.borderRadius;
            }
            style = this._getCartesianSeriesView()._internalStyle();
            if (style!=null&&style.borderRadius!=null) {
                return style.borderRadius;
            }
            style = this._getCartesianSeriesView()._getCartesianSeriesDataModel()._seriesStyle();
            if (style!=null&&style.borderRadius!=null) {
                return style.borderRadius;
            }
            style = this.GetPlotDefinition()._plotConfigOption.style;
            if (style!=null&&style.borderRadius!=null) {
                return style.borderRadius;
            }
            return null;
        }

        /// <summary>
        /// Stroke width cascade in the same order, returning null when no level defines it.
        /// </summary>
        public override IMargins _getStyleStrokeWidth() {
            IMarkerStyle style = this._internalStyle();
            if (style!=null&&style.strokeWidth!=null) {
                return style.strokeWidth;
            }
            style = this._getCartesianSeriesView()._internalStyle();
            if (style!=null&&style.strokeWidth!=null) {
                return style.strokeWidth;
            }
            style = this._getCartesianSeriesView()._getCartesianSeriesDataModel()._seriesStyle();
            if (style!=null&&style.strokeWidth!=null) {
                return style.strokeWidth;
            }
            style = this.GetPlotDefinition()._plotConfigOption.style;
            if (style!=null&&style.strokeWidth!=null) {
                return style.strokeWidth;
            }
            return null;
        }

        protected override IRectangle CreateLayoutInfo() {
            return this._getRectangle();
        }

        /// <summary>
        /// Keeps the dimensions' value sets in step with the legend filter. Filtering removes this
        /// point's x and y values, and unfiltering adds them back. Model-less points use their
        /// stored x, upper and lower values, and null upper or lower values are skipped.
        /// </summary>
        protected override void OnLegendFilteredChanged(bool
        filtered) {
            IDimension xDimension = this.GetCartesianGroupView()._getCartesianGroupDataModel()._x();
            IDimension yDimension = this.GetCartesianGroupView()._getCartesianGroupDataModel()._y();
            TPointModel pointModel = this.model;
            if (pointModel!=null) {
                this.UpdateDimensionValue(xDimension, pointModel._xValue(), filtered);
                foreach (IDimensionValue yValue in pointModel._yValues()) {
                    this.UpdateDimensionValue(yDimension, yValue, filtered);
                }
            }
            else {
                this.UpdateDimensionValue(xDimension, this.xDimensionValue, filtered);
                if (this.upperDimensionValue != null) {
                    this.UpdateDimensionValue(yDimension, this.upperDimensionValue, filtered);
                }
                if (this.lowerDimensionValue != null) {
                    this.UpdateDimensionValue(yDimension, this.lowerDimensionValue, filtered);
                }
            }
        }

        /// <summary>
        /// Removes or adds one value. Dimensions without an encoding definition, or with an ordinal
        /// default scale, are never changed.
        /// </summary>
        private void UpdateDimensionValue(IDimension dimension, IDimensionValue dimensionValue, bool remove) {
            if (dimension._getDefinition()._getEncodingDefinition() != null) {
                if (dimension._getDefinition()._getDefaultScaleType() != GrapeCity.DataVisualization.Options.ValueScaleType.Ordinal) {
                    if (remove) {
                        dimension._removeValue(dimensionValue);
                    }
                    else {
                        dimension._addValue(dimensionValue);
                    }
                }
            }
        }

        /// <summary>
        /// Casts the model to the point data model interface; a null model gives null.
        /// </summary>
        public ICartesianPointDataModel _getCartesianPointDataModel() {
            return (ICartesianPointDataModel)this.model;
        }

        /// <summary>
        /// Casts the owner to the series view interface; an owner of another type throws
        /// InvalidCastException.
        /// </summary>
        public ICartesianSeriesView _getCartesianSeriesView() {
            return (ICartesianSeriesView)this.Owner;
        }

        public bool valueIsOutOfAxesRange { get {
            return this.outOfAxesRange;
        }
set {
            this.outOfAxesRange = value;
        }
}

        /// <summary>
        /// Passes the series model's symbol setting together with the plot's showSymbol value to
        /// the helper, which returns a plain boolean.
        /// </summary>
        public virtual bool showSymbol() {
            return EnumHelpers._toNonNullBoolean(this._getCartesianSeriesView()._getCartesianSeriesDataModel()._symbols(), this.GetCartesianPlotView().showSymbol());
        }

        public GrapeCity.DataVisualization.Chart._DataScaleFilteredType? _dataScaleFilteredType { get {
            return this.dataScaleFilteredType;
        }
set {
            this.dataScaleFilteredType = value;
        }
}

        public virtual IRectangle _getOutlineRectangle() {
            return this._getRectangle();
        }

        /// <summary>
        /// Numeric x value: from the model when there is one, else from the stored x dimension
        /// value, else null.
        /// </summary>
        public double? _getXValueIndex() {
            TPointModel pointModel = this.model;
            if (pointModel!=null) {
                return pointModel._xValue()._value();
            }
            if (this.xDimensionValue!=null) {
                return this.xDimensionValue._value();
            }
            return null;
        }

        /// <summary>
        /// Raw x value used in ids, tooltips and the dimension property, resolved in the same order
        /// as _getXValueIndex.
        /// </summary>
        public AggregateValue _getXValue() {
            TPointModel pointModel = this.model;
            if (pointModel!=null) {
                return pointModel._xValue().rawValue;
            }
            if (this.xDimensionValue!=null) {
                return this.xDimensionValue.rawValue;
            }
            return null;
        }

        public void _setXDimensionValue(IDimensionValue dimensionValue) {
            this.xDimensionValue = dimensionValue;
        }

        /// <summary>
        /// Clears both display values before each layout. Model-less points are zero-filled only
        /// when the plot shows nulls as zeros: display 0 with upper 0, plus previous 0 and lower 0
        /// for range encodings. Under other settings they stay null.
        /// </summary>
        public void _resetLayout() {
            this.previousDisplayValue = null;
            this.displayValue = null;
            if (this.model == null) {
                if (this.GetCartesianPlotView()._showNulls()!=GrapeCity.DataVisualization.Options.ShowNulls.Zeros) {
                    return;
                }
                this.displayValue = 0;
                if (this.upperDimensionValue!=null) {
                    this.upperDimensionValue._updatevalue(0);
                }
                // Range encodings also have a lower bound, so it is zeroed as well to keep the
                // point flat at 0.
                if (this.GetCartesianGroupView()._getCartesianGroupDataModel()._yValueDefinition() is IRangeValueEncoding) {
                    this.previousDisplayValue = 0;
                    if (this.lowerDimensionValue!=null) {
                        this.lowerDimensionValue._updatevalue(0);
                    }
                }
            }
        }

        private IPointKeyProvider GetDetailValue() {
            return this._getCartesianSeriesView()._getCartesianSeriesDataModel()._detailValue();
        }

        /// <summary>
        /// Model value, or null for a point without a model.
        /// </summary>
        public double? _value() {
            TPointModel pointModel = this.model;
            if (pointModel!=null) {
                return pointModel._value();
            }
            return null;
        }

        /// <summary>
        /// A point counts as a range point when its model is a range model, or when it has no model
        /// and the group's y encoding is a range.
        /// </summary>
        public bool _isRangePointView() {
            TPointModel pointModel = this.model;
            if (pointModel is IRangeDataPointModel) {
                return true;
            }
            if (pointModel == null) {
                if (this.GetCartesianGroupView()._getCartesianGroupDataModel()._yValueDefinition() is IRangeValueEncoding) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stores the raw value, null included, but a null value is sent to the lower dimension as
        /// 0. For a model-less range point the update happens only when a lower dimension value
        /// exists.
        /// </summary>
        public void _setPreviousDisplayValue(double? value) {
            this.previousDisplayValue = value;
            TPointModel pointModel = this.model;
            if (pointModel is IRangeDataPointModel) {
                IRangeDataPointModel rangeModel = pointModel as IRangeDataPointModel;
                if (!value.HasValue) {
                    value = 0;
                }
                rangeModel._updateLowerDimensionValue(value);
                return;
            }
            if (pointModel == null) {
                if (this.GetCartesianGroupView()._getCartesianGroupDataModel()._yValueDefinition() is IRangeValueEncoding) {
                    if (this.lowerDimensionValue != null) {
                        if (!value.HasValue) {
                            value = 0;
                        }
                        this.lowerDimensionValue._updatevalue(value);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the display value and pushes it unchanged, null included, into the matching
        /// dimension: the value, the range upper, or the model-less upper.
        /// </summary>
        public void _setDisplayValue(double? value) {
            this.displayValue = value;
            TPointModel pointModel = this.model;
            if (pointModel is IValueDataPointModel) {
                (pointModel as IValueDataPointModel)._updateDimensionValue(value);
            }
            else if (pointModel is IRangeDataPointModel) {
                (pointModel as IRangeDataPointModel)._updateUpperDimensionValue(value);
            }
            else if (pointModel == null && this.upperDimensionValue != null) {
                this.upperDimensionValue._updatevalue(value);
            }
        }

        /// <summary>
        /// A layout value wins; otherwise a value model supplies its own value. Other model types
        /// give null.
        /// </summary>
        protected double? GetDisplayOrValue() {
            if (this.displayValue.HasValue) {
                return this.displayValue;
            }
            TPointModel pointModel = this.model;
            if (pointModel is IValueDataPointModel) {
                return (pointModel as IValueDataPointModel)._getValue();
            }
            return null;
        }

        /// <summary>
        /// Upper bound for range points: the layout value if set, else the model's upper value.
        /// </summary>
        protected double? GetDisplayOrUpper() {
            if (this.displayValue.HasValue) {
                return this.displayValue;
            }
            TPointModel pointModel = this.model;
            if (pointModel is IRangeDataPointModel) {
                return (pointModel as IRangeDataPointModel)._getUpper();
            }
            return null;
        }

        /// <summary>
        /// Lower bound for range points. If only the display value is set, it returns null instead
        /// of the model's lower value. Example: after _setDisplayValue(12) alone, the pair is (12,
        /// null); after _setPreviousDisplayValue(5) it becomes (12, 5).
        /// </summary>
        protected double? GetPreviousOrLower() {
            TPointModel pointModel = this.model;
            if (pointModel is IRangeDataPointModel) {
                if (this.previousDisplayValue.HasValue) {
                    return this.previousDisplayValue;
                }
                if (this.displayValue.HasValue) {
                    return null;
                }
                return (pointModel as IRangeDataPointModel)._getLower();
            }
            return null;
        }

        /// <summary>
        /// Pairs the main value with the previous or lower value. A range model with upper 10 and
        /// lower 4 and no layout values gives (10, 4). A model of any other type gives null.
        /// </summary>
        public virtual IPreviousValue _getDisplayValue() {
            TPointModel pointModel = this.model;
            if (pointModel is IValueDataPointModel) {
                return new PreviousValue(this.GetDisplayOrValue(), this.previousDisplayValue);
            }
            if (pointModel is IRangeDataPointModel) {
                return new PreviousValue(this.GetDisplayOrUpper(), this.GetPreviousOrLower());
            }
            if (pointModel == null) {
                return new PreviousValue(this.displayValue, this.previousDisplayValue);
            }
            return null;
        }

        /// <summary>
        /// Value points return one entry, plus the previous value when it is set. Range and
        /// model-less points always return two entries, which may be null. Other model types return
        /// an empty list.
        /// </summary>
        public virtual List<double?>
        _getYValues(bool includeAll) {
            TPointModel pointModel = this.model;
            if (pointModel is IValueDataPointModel) {
                if (this.previousDisplayValue.HasValue) {
                    return new List<double?>() { this.GetDisplayOrValue(), this.previousDisplayValue };
                }
                return new List<double?>() { this.GetDisplayOrValue() };
            }
            if (pointModel is IRangeDataPointModel) {
                return new List<double?>() { this.GetDisplayOrUpper(), this.GetPreviousOrLower() };
            }
            if (pointModel == null) {
                return new List<double?>() { this.displayValue, this.previousDisplayValue };
            }
            return new List<double?>();
        }

        /// <summary>
        /// Only a point model can carry the filter flag; model-less points ignore this call.
        /// </summary>
        public void _setFilter(bool filtered) {
            TPointModel pointModel = this.model;
            if (pointModel!=null) {
                pointModel._filtered = filtered;
            }
        }

        public override IPlotViewBase _getPlotView() {
            TSeriesView seriesView = this.Owner;
            return seriesView._getCartesianGroupView()._getCartesianPlotView();
        }

        /// <summary>
        /// A point is filtered if the base says so or the point's own flag is set.
        /// </summary>
        public override bool _isFiltered() {
            if (!base._isFiltered()) {
                return this.pointFiltered;
            }
            return true;
        }

        /// <summary>
        /// Share of this point in its category total, as an absolute value: -30 against a total of
        /// 120 gives 0.25. A zero total, a missing model or a missing x value gives 0, which avoids
        /// dividing by zero.
        /// </summary>
        private double? GetCategoryRatio() {
            double total = default(double);
            TPointModel pointModel = this.model;
            if (pointModel!=null) {
                if (pointModel._xValue()!=null) {
                    if ((total = pointModel.Plot()._totalValueByCategoryValue(pointModel))==0) {
                        return 0;
                    }
                    return MathHelper.abs(pointModel._value())/total;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same ratio as GetCategoryRatio, but against the total for this point's detail value.
        /// </summary>
        private double? GetDetailRatio() {
            double total = default(double);
            TPointModel pointModel = this.model;
            if (pointModel!=null) {
                if (pointModel._detailValue()!=null) {
                    if ((total = pointModel.Plot()._totalValueByDetailsValue(pointModel))==0) {
                        return 0;
                    }
                    return MathHelper.abs(pointModel._value())/total;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same ratio against the plot-wide total for the point.
        /// </summary>
        private double? GetTotalRatio() {
            double total = default(double);
            TPointModel pointModel = this.model;
            if (pointModel!=null) {
                if ((total = pointModel.Plot()._totalValue(pointModel))==0) {
                    return 0;
                }
                return MathHelper.abs(pointModel._value())/total;
            }
            return 0;
        }

        public void _setWaterfallPointType(string pointType) {
            this.waterfallPointType = pointType;
        }

        public string _getWaterfallPointType() {
            return this.waterfallPointType;
        }

        public IRectangle _getRectangle() {
            return this.rectangle;
        }

        /// <summary>
        /// Adorner locations depend on the rectangle, so they are reset whenever it changes.
        /// </summary>
        public void _setRectangle(IRectangle rect) {
            this.rectangle = rect;
            this.ResetAdornerLocations();
        }

        /// <summary>
        /// Returns null when no rectangle is set or it is the shared read-only placeholder.
        /// Otherwise it returns rect.clone() rather than the stored instance.
        /// </summary>
        public virtual IRectangle _getBoundingRectangle() {
            IRectangle rect = this._getRectangle();
            if (rect == null || (object)rect == (object)Rectangle.ReadOnlyRect) {
                return null;
            }
            return rect.clone();
        }

        /// <summary>
        /// Looks up a property from the model's values. When the plot has detail definitions, the
        /// first one's field name is first set to this point's detail key. Points without a model
        /// return null.
        /// </summary>
        public AggregateValue _getPointPathPropertyValue(string propertyName) {
            if (this.model!=null) {
                TPointModel pointModel = this.model;
                Dictionary<string,AggregateValue> values = pointModel.Values();
                ICartesianPlotDefinition plotDefinition = this.GetCartesianPlotView()._getCartesianPlotDefinition();
                if (!(plotDefinition._detailDefinitions()==null||plotDefinition._detailDefinitions().Count<1)) {
                    string detailFieldName = ArrayExtensions.Get<ISingleFieldDetailEncoding>(plotDefinition._detailDefinitions(),0)._dataFieldDefinition._dataField._name;
                    DictionaryExtensions.SetEntry<string,AggregateValue>(values,detailFieldName,this.GetDetailKey());
                }
                return DictionaryExtensions.GetOrDefault<string,AggregateValue>(values, propertyName);
            }
            return null;
        }

        /// <summary>
        /// A point hidden by category or detail scale filtering is invisible. A point filtered only
        /// by data value, or not filtered at all, defers to the base rule.
        /// </summary>
        public override bool _isVisible() {
            GrapeCity.DataVisualization.Chart._DataScaleFilteredType? filteredType = this._dataScaleFilteredType;
            if (filteredType.HasValue&&filteredType!=GrapeCity.DataVisualization.Chart._DataScaleFilteredType.FilteredByDataValue) {
                return false;
            }
            return base._isVisible();
        }

        /// <summary>
        /// Changing the waterfall role forces the plot area to rebuild its data, because totals and
        /// steps depend on it.
        /// </summary>
        public string waterfallType { get {
            return this._getWaterfallPointType();
        }
set {
            if (this._getWaterfallPointType()!=value) {
                this._setWaterfallPointType(value);
                this._getPlotView()._getLayoutView()._getPlotAreaView()._isDataDirty = true;
            }
        }
}

        public string valueDefinition { get {
            return this.GetCartesianGroupView()._getCartesianGroupDataModel()._yValueDefinition()._getIdentifier();
        }
}

        public AggregateValue detail { get {
            return this.GetDetailKey();
        }
}

        public AggregateValue dimension { get {
            return this._getXValue();
        }
}

        public double? value { get {
            TPointModel pointModel = this.model;
            if (pointModel!=null) {
                return pointModel._value();
            }
            return null;
        }
}

        public ISeriesModel series { get {
            if (!(this.Owner is ISeriesModel)) {
                return null;
            }
            return this.Owner as ISeriesModel;
        }
}

        public int index { get {
            return this._index();
        }
}

        /// <summary>
        /// Previous point in the series by index; the first point, at index 0, has none.
        /// </summary>
        public IDataPointValue previous { get {
            double position = this._index();
            if (position>0) {
                return ModelConversions._toCartesianPointModel(ArrayExtensions.Get<ICartesianPointView>(this._getCartesianSeriesView()._getCartesianPointViews(),position-1));
            }
            return null;
        }
}

        /// <summary>
        /// Next point in the series by index; in a series of 5 points, index 4 has no next.
        /// </summary>
        public IDataPointValue next { get {
            double position = this._index();
            if (position<this._getCartesianSeriesView()._getCartesianPointViews().Count-1) {
                return ModelConversions._toCartesianPointModel(ArrayExtensions.Get<ICartesianPointView>(this._getCartesianSeriesView()._getCartesianPointViews(),position+1));
            }
            return null;
        }
}

        /// <summary>
        /// True when no unfiltered point in the series has a greater value. Nulls count as 0, and
        /// ties count: values 3, 7, 7 make both sevens the maximum. Filtered points and non-value
        /// models are never the maximum.
        /// </summary>
        public virtual bool isMax { get {
            if (this.model is IValueDataPointModel) {
                if (this._isFiltered()) {
                    return false;
                }
                double threshold = (this._value().HasValue)?this._value().Value:0;
                return !(ArrayExtensions.AnyMatch<ICartesianPointView>(this._getCartesianSeriesView()._getCartesianPointViews(), (ICartesianPointView pointView) => !pointView._isFiltered() && ((!pointView._value().HasValue)?0:pointView._value().Value) > threshold));
            }
            return false;
        }
}

        /// <summary>
        /// Mirror of isMax using less-than. Ties count here too, so several points can each be the
        /// minimum.
        /// </summary>
        public virtual bool isMin { get {
            if (this.model is IValueDataPointModel) {
                if (this._isFiltered()) {
                    return false;
                }
                double threshold = (this._value().HasValue)?this._value().Value:0;
                return !(ArrayExtensions.AnyMatch<ICartesianPointView>(this._getCartesianSeriesView()._getCartesianPointViews(), (ICartesianPointView pointView) => !pointView._isFiltered() && ((!pointView._value().HasValue)?0:pointView._value().Value) < threshold));
            }
            return false;
        }
}

        public double? offset { get {
            return this.offsetValue;
        }
set {
            this.offsetValue = value;
        }
}

        public override IElementView parent { get {
            return this._getCartesianSeriesView();
        }
}

        /// <summary>
        /// The category, legend and Y tokens default to the plot's number format; other tokens get
        /// no default format.
        /// </summary>
        public string _getDefaultFormat(IExpressionSyntax syntax) {
            string token;
            if (syntax is ITokenExpression) {
                token = (syntax as ITokenExpression).token;
            }
            else {
                token = syntax.syntaxExpression;
            }
            if (token=="#Legend#"||token=="#Category#"||token=="#Y#") {
                return this.GetCartesianPlotView()._stringFormatting().defaultFormat(GrapeCity.DataVisualization.Options.DataType.Number, true);
            }
            return null;
        }

        public string _getDefaultFormatType() {
            return null;
        }

        public IFormatter _getStringFormatting() {
            return this.GetCartesianPlotView()._stringFormatting();
        }

        /// <summary>
        /// Reads the property named by the first path entry through a PropertyAccessor. A null or
        /// empty path throws ChartTypeException with the path as argument.
        /// </summary>
        private object GetPropertyValue(object source, List<string> path) {
            if (path!=null&&path.Count>0) {
                foreach (string propertyName in path) {
                    return new PropertyAccessor(propertyName)._getValue(source);
                }
            }
            GrapeCity.DataVisualization.Chart.ErrorCode errorCode = GrapeCity.DataVisualization.Chart.ErrorCode.DicoverTrendlinegDataValueError;
            object[] args = new object[] { path };
            throw new ChartTypeException(errorCode, args);
        }

        /// <summary>
        /// Consumes the first path entry. "CategoryIndex" yields the literal X, and "CategoryValue"
        /// yields the category ratio. Any other entry yields null.
        /// </summary>
        private IStringFormatter GetCategoryToken(List<string> path) {
            string property = ArrayExtensions.shift<string>(path);
            if (property=="CategoryIndex") {
                return new FormattedValue((AggregateValue)"X", this.GetCartesianPlotView()._stringFormatting());
            }
            else if (property=="CategoryValue") {
                double? ratio = this.GetCategoryRatio();
                if (ratio.HasValue) {
                    return new FormattedValue((AggregateValue)ratio, this.GetCartesianPlotView()._stringFormatting());
                }
            }
            return null;
        }

        /// <summary>
        /// Same pattern for series: "SeriesIndex" yields the literal Z, and "SeriesValue" yields
        /// the ratio against the detail total.
        /// </summary>
        private IStringFormatter GetSeriesToken(List<string> path) {
            string property = ArrayExtensions.shift<string>(path);
            if (property=="SeriesIndex") {
                return new FormattedValue((AggregateValue)"Z", this.GetCartesianPlotView()._stringFormatting());
            }
            else if (property=="SeriesValue") {
                double? ratio = this.GetDetailRatio();
                if (ratio.HasValue) {
                    return new FormattedValue((AggregateValue)ratio, this.GetCartesianPlotView()._stringFormatting());
                }
            }
            return null;
        }

        /// <summary>
        /// "Index" yields the literal Y, and "Value" yields the plot-wide ratio, which is never
        /// null because GetTotalRatio returns 0 rather than null.
        /// </summary>
        private IStringFormatter GetIndexToken(List<string> path) {
            string property = ArrayExtensions.shift<string>(path);
            if (property=="Index") {
                return new FormattedValue((AggregateValue)"Y", this.GetCartesianPlotView()._stringFormatting());
            }
            else if (property=="Value") {
                return new FormattedValue((AggregateValue)this.GetTotalRatio(), this.GetCartesianPlotView()._stringFormatting());
            }
            return null;
        }

        /// <summary>
        /// Resolves Y sub-properties. "Legend" gives the y encoding label, "Value" gives the point
        /// value, and "AggrFuncType" gives the aggregate name.
        /// </summary>
        private IStringFormatter GetYToken(List<string> path) {
            string property = ArrayExtensions.shift<string>(path);
            IValueEncoding yValueDefinition = this._getCartesianSeriesView()._getCartesianGroupView()._getCartesianGroupDataModel()._yValueDefinition();
            if (property=="Legend") {
                if (yValueDefinition!=null) {
                    string label = yValueDefinition._getLabel();
                    if (label!=null) {
                        return new FormattedValue((AggregateValue)label, this.GetCartesianPlotView()._stringFormatting());
                    }
                }
                return null;
            }
            else if (property=="Value") {
                TPointModel pointModel = this.model;
                if (pointModel is IRangeDataPointModel) {
                    IRangeDataPointModel rangeModel = pointModel as IRangeDataPointModel;
                    // Range points whose bounds are both dates format as a date range. Any
                    // remaining path entries select one property of that range.
                    if (DataValueConverter.IsDateTimeValue(rangeModel.lower)&&DataValueConverter.IsDateTimeValue(rangeModel.upper)) {
                        ValueRange dateRange = new ValueRange((ScriptDate)rangeModel.lower, (ScriptDate)rangeModel.upper, this.GetCartesianPlotView()._stringFormatting());
                        if (path==null||path.Count<=0) {
                            return dateRange;
                        }
                        return new FormattedValue((AggregateValue)(ScriptDate)this.GetPropertyValue(dateRange, path), this.GetCartesianPlotView()._stringFormatting());
                    }
                    // Numeric bounds format as a numeric range in the same way. Bounds of mixed or
                    // other types give null.
                    if (DataValueConverter.IsNumberValue(rangeModel.lower)&&DataValueConverter.IsNumberValue(rangeModel.upper)) {
                        NumericRange numberRange = new NumericRange((double?)rangeModel.lower, (double?)rangeModel.upper, this.GetCartesianPlotView()._stringFormatting());
                        if (path==null||path.Count<=0) {
                            return numberRange;
                        }
                        double? number = (double?)this.GetPropertyValue(numberRange, path);
                        if (number.HasValue) {
                            return new FormattedValue((AggregateValue)number, this.GetCartesianPlotView()._stringFormatting());
                        }
                    }
                    return null;
                }
                else {
                    // Non-range points get their y value by aggregating the encoded field, using
                    // the rules in GetYAggregateValue.
                    IValueEncoding valueEncoding = this._getCartesianSeriesView()._getCartesianGroupView()._getCartesianGroupDataModel()._yValueDefinition();
                    AggregateValue aggregateValue = this.GetYAggregateValue(valueEncoding, this);
                    if (aggregateValue!=null) {
                        return new FormattedValue(aggregateValue, this.GetCartesianPlotView()._stringFormatting());
                    }
                    return null;
                }
            }
            else if (property=="AggrFuncType") {
                if (yValueDefinition!=null) {
                    IAggregatedValueEncoding aggregatedEncoding = (yValueDefinition is IAggregatedValueEncoding) ? (IAggregatedValueEncoding)yValueDefinition : null;
                    if (aggregatedEncoding!=null) {
                        GrapeCity.DataVisualization.Options.Aggregate? aggregate = aggregatedEncoding._getAggregate();
                        if (aggregate.HasValue) {
                            string aggregateName = ValueConverter.AggregateToString(aggregate.Value);
                            if (aggregateName!=null) {
                                return new FormattedValue((AggregateValue)aggregateName, this.GetCartesianPlotView()._stringFormatting());
                            }
                        }
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// "Legend" gives the x encoding's label when the encoding provides one, and "Value" gives
        /// the raw x value.
        /// </summary>
        private IStringFormatter GetXToken(List<string> path) {
            string property = ArrayExtensions.shift<string>(path);
            if (property=="Legend") {
                EncodingDefinition xEncoding = this._getCartesianSeriesView()._getCartesianGroupView()._getCartesianGroupDataModel()._xEncodingDefinition();
                if (xEncoding is IEncodingLabelSource) {
                    string label = (xEncoding as IEncodingLabelSource)._getLabel();
                    if (label!=null) {
                        return new FormattedValue((AggregateValue)label, this.GetCartesianPlotView()._stringFormatting());
                    }
                    return null;
                }
                return null;
            }
            else if (property=="Value") {
                AggregateValue xValue = this._getXValue();
                if (xValue!=null) {
                    return new FormattedValue(xValue, this.GetCartesianPlotView()._stringFormatting());
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Reads one field of a category encoding by data set index, which defaults to 0. Indexes
        /// outside the field list give null: with 2 fields, index 2 returns null. "Value" sums that
        /// field for this point.
        /// </summary>
        private IStringFormatter GetDataSetToken(List<string> path, double? dataSetIndex) {
            string property = ArrayExtensions.shift<string>(path);
            EncodingDefinition xEncoding = this._getCartesianSeriesView()._getCartesianGroupView()._getCartesianGroupDataModel()._xEncodingDefinition();
            if (xEncoding is ICategoryEncoding) {
                if (!dataSetIndex.HasValue) {
                    dataSetIndex = 0;
                }
                List<IDataFieldDefinition> fieldDefinitions = (xEncoding as ICategoryEncodingDefinition)._dataFieldDefinitions;
                if (fieldDefinitions==null) {
                    return null;
                }
                if (!(dataSetIndex.Value>=0&&dataSetIndex.Value<fieldDefinitions.Count)) {
                    return null;
                }
                if (property=="Legend") {
                    string label = ArrayExtensions.Get<IDataFieldDefinition>(fieldDefinitions, dataSetIndex)._label;
                    if (label!=null) {
                        return new FormattedValue((AggregateValue)label, this.GetCartesianPlotView()._stringFormatting());
                    }
                    return null;
                }
                else if (property=="Value") {
                    AggregateValue aggregateValue = this._getAggregateValue(ArrayExtensions.Get<IDataFieldDefinition>(fieldDefinitions, dataSetIndex)._dataField, GrapeCity.DataVisualization.Options.Aggregate.Sum);
                    if (aggregateValue!=null) {
                        return new FormattedValue(aggregateValue, this.GetCartesianPlotView()._stringFormatting());
                    }
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Detail token: "Legend" gives the detail field label and "Value" gives this point's
        /// detail key. Series without a detail value give null.
        /// </summary>
        private IStringFormatter GetDetailToken(List<string> path) {
            string property = ArrayExtensions.shift<string>(path);
            IPointKeyProvider detailValue = this.GetDetailValue();
            if (detailValue!=null) {
                if (detailValue._definition()!=null) {
                    if (property=="Legend") {
                        string label = detailValue._definition()._dataFieldDefinition._label;
                        if (label!=null) {
                            return new FormattedValue((AggregateValue)label, this.GetCartesianPlotView()._stringFormatting());
                        }
                        return null;
                    }
                    else if (property=="Value") {
                        AggregateValue key = detailValue._key();
                        if (key!=null) {
                            return new FormattedValue(key, this.GetCartesianPlotView()._stringFormatting());
                        }
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Field encodings are summed. Aggregated encodings use their own aggregate, or Sum when
        /// none is set. Other encodings give null. An encoding matching both interfaces takes the
        /// first branch.
        /// </summary>
        private AggregateValue GetYAggregateValue(IValueEncoding valueEncoding, IChartPointView pointView) {
            AggregateValue result = null;
            if (valueEncoding is IXDataFieldEncoding) {
                IXDataFieldEncoding fieldEncoding = valueEncoding as IXDataFieldEncoding;
                result = pointView._getAggregateValue(fieldEncoding._getDataFieldDefinition()._dataField, GrapeCity.DataVisualization.Options.Aggregate.Sum);
            }
            else if (valueEncoding is IAggregatedValueEncoding) {
                IAggregatedValueEncoding aggregatedEncoding = valueEncoding as IAggregatedValueEncoding;
                GrapeCity.DataVisualization.Options.Aggregate? aggregate = aggregatedEncoding._getAggregate();
                result = pointView._getAggregateValue(aggregatedEncoding._getDataFieldDefinition()._dataField, aggregate.HasValue ? aggregate.Value : GrapeCity.DataVisualization.Options.Aggregate.Sum);
            }
            return result;
        }

        /// <summary>
        /// Entry point for template tokens. The property path is split on "#&amp;" and passed to
        /// the helper for the token. "#Legend#" maps to series values and "#Tooltip#" to the detail
        /// field. Colour, shape and size receive the unsplit path. Unknown or null tokens give
        /// null.
        /// </summary>
        public virtual IStringFormatter getTokenValue(string token, string propertyPath, double? dataSetIndex) {
            if (token==null) {
                return null;
            }
            List<string> path = StringExtensions.split(propertyPath, "#&");
            if (token=="#Category#") {
                return this.GetCategoryToken(path);
            }
            else if (token=="#Legend#") {
                return this.GetSeriesToken(path);
            }
            else if (token=="#Index#") {
                return this.GetIndexToken(path);
            }
            else if (token=="#Y#") {
                return this.GetYToken(path);
            }
            else if (token=="#X#") {
                return this.GetXToken(path);
            }
            else if (token=="#DataSet#") {
                return this.GetDataSetToken(path, dataSetIndex);
            }
            else if (token=="#Tooltip#") {
                return this.GetDetailToken(path);
            }
            else if (token=="#Color#") {
                return TokenPropertyResolver._getColorFieldProperty(this, this.GetCartesianPlotView()._stringFormatting(), propertyPath);
            }
            else if (token=="#Shape#") {
                return TokenPropertyResolver._getShapeFieldProperty(this, this.GetCartesianPlotView()._stringFormatting(), propertyPath);
            }
            else if (token=="#Size#") {
                return TokenPropertyResolver._getSizeFieldProperty(this, this.GetCartesianPlotView()._stringFormatting(), propertyPath);
            }
            return null;
        }

        /// <summary>
        /// Identifier lookups in templates are handed to the shared resolver with this view as
        /// context.
        /// </summary>
        public object getIdentifierValue(string identifier) {
            return IdentifierResolver.getIdentifierValue(this, identifier);
        }

        /// <summary>
        /// Answers the four expression names "Item", "Today", "System" and "Format()" with this
        /// view, so template expressions resolve them against the point. All other names go to the
        /// base.
        /// </summary>
        public override IInterfaceQuery queryInterface(string name) {
            if (name=="Item"||name=="Today"||name=="System"||name=="Format()") {
                return this;
            }
            return base.queryInterface(name);
        }
    }
}
