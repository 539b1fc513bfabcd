/*
 * Builds reference-line overlays for Cartesian plots and the text labels drawn beside them. The
 * overlay view splits each group's series into slices at series or group level and filters them by
 * detail key and value field. It then creates one line view per slice that has points, with a
 * shape chosen from the axis mode and from which axis is radial. useData initializes those views
 * and gives each one a value: an aggregate of the slice's non-null X or Y values, or a fixed
 * option value mapped through invert onto the axis's dimension values. The label view builds its
 * text view and style on first use and rotates the text around a stored point when drawing.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;
    using System.Linq;
    using GrapeCity.DataVisualization.DataModel;
    using GrapeCity.DataVisualization.Options;
    /// <summary>
    /// Every decision here reads the reference-line option through the definition: a non-null
    /// option.value means one fixed line value, and null means values computed from each slice's
    /// data. Item views are added to _itemViews by CreateItemView and later read by
    /// _initializeStyle, useData and overlayItems, so _buildOverlayItemViews must run before those.
    /// </summary>
    internal class CartesianReferenceLineOverlayView : OverlayViewBase<ICartesianPlotView, IReferenceLineOverlayDefinition>, IReferenceLineOverlay, IOverlayView, IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding, IOverlayContainer, IOverlayOptionHolder, IRangePolicyProvider {
        public CartesianReferenceLineOverlayView(ICartesianPlotView plotView, IReferenceLineOverlayDefinition overlayDefinition) : base(plotView, overlayDefinition) {
        }
        public IReferenceLineOverlayDefinition _referenceLineOverlayDefinition()
        {
            return definition;
        }

        /// <summary>
        /// Returns false when the option already supplies a stroke, or when group detail mode is on
        /// and no legend text is set; otherwise true. Example: style.stroke set and legendText null
        /// gives false at the first check, before the detail mode is looked at.
        /// </summary>
        protected virtual bool ShouldInitializeItemStyles()
        {
            var option = _referenceLineOverlayDefinition()._getReferenceLineOverlayOption();
            if (option.style != null)
            {
                if (option.style.stroke != null)
                {
                    return false;
                }
            }

            if (IsDetailLevelMode())
            {
                if (option.legendText == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Item views keep their own style when the option already provides one, because each
        /// view's _initializeStyle is only called when ShouldInitializeItemStyles allows it.
        /// </summary>
        public override void _initializeStyle()
        {
            if (ShouldInitializeItemStyles())
            {
                foreach (var itemView in _itemViews())
                {
                    itemView._initializeStyle();
                }
            }
        }
        /// <summary>
        /// Group detail mode applies only to lines computed from data: a fixed option.value makes
        /// this false even when detailLevel is Group.
        /// </summary>
        protected bool IsDetailLevelMode()
        {
            var option = _referenceLineOverlayDefinition()._getReferenceLineOverlayOption();
            if (option.value != null)
            {
                return false;
            }

            return option.detailLevel == DetailLevel.Group;
        }

        /// <summary>
        /// The last argument to the slicer is true only when no fixed value is set, so slicing
        /// depends on whether the line is computed from data.
        /// </summary>
        protected virtual List<SeriesSlice> SliceSeries(GroupView groupView)
        {
            var detailLevel = IsDetailLevelMode() ? DetailLevel.Group : DetailLevel.Series;
            return new SeriesSlicer()._slice(groupView._getCartesianGroupView(), detailLevel, _referenceLineOverlayDefinition()._getReferenceLineOverlayOption().value == null);
        }

        /// <summary>
        /// The base build runs first. Each group then contributes one CreateItemView call per
        /// slice, and each call adds at most one view.
        /// </summary>
        public override void _buildOverlayItemViews()
        {
            base._buildOverlayItemViews();
            foreach (var groupView in _getGroupViews())
            {
                foreach (var slice in SliceSeries(groupView))
                {
                    CreateItemView(slice, groupView);
                }
            }
        }

        /// <summary>
        /// A null field list matches every slice. Otherwise the slice's value field must appear in
        /// the list, and a slice with no value field never matches. Example: field ["Sales"]
        /// matches a slice on "Sales" and rejects one on "Cost".
        /// </summary>
        protected virtual bool MatchesValueField(SeriesSlice slice, IValueEncoding valueEncoding)
        {
            var option = _referenceLineOverlayDefinition()._getReferenceLineOverlayOption();
            if (option.field == null)
            {
                return true;
            }

            var valueField = slice._valueField();
            if (valueField != null)
            {
                return ArrayExtensions.indexOf(option.field, valueField) >= 0;
            }

            return false;
        }

        /// <summary>
        /// Slices without a series view always pass. Otherwise the detail-key plugin, resolved from
        /// the plot's plugin configuration, decides whether option.detailKey contains the series'
        /// detail value.
        /// </summary>
        protected virtual bool MatchesDetailKey(SeriesSlice slice)
        {
            if (slice._seriesView() != null)
            {
                var plotDefinition = Owner._getDefinition();
                var option = _referenceLineOverlayDefinition()._getReferenceLineOverlayOption();
                return OverlayDetailKeyPlugin._buildInOverlayDetailKeys()._overlayDetailKey(plotDefinition._plotConfigOption.plugins, plotDefinition._pluginCollection)._containsDetailKey(option.detailKey, slice._seriesView()._getCartesianSeriesDataModel()._detailValue());
            }

            return true;
        }

        /// <summary>
        /// Owners that are text group views get no line views. For other owners the filters run in
        /// order: detail key first, then value field, then at least one point view. The label is
        /// always set, possibly to null, while legend text is only set when the option has one. The
        /// label layout is injected before the view is stored in _itemViews.
        /// </summary>
        protected void CreateItemView(SeriesSlice slice, GroupView groupView)
        {
            if (!(Owner is ITextGroupView))
            {
                if (!MatchesDetailKey(slice))
                {
                    return;
                }

                var groupDataModel = groupView._getCartesianGroupView()._getCartesianGroupDataModel();
                if (!MatchesValueField(slice, groupDataModel._yValueDefinition()))
                {
                    return;
                }

                if (slice._pointViews().Count > 0)
                {
                    var itemView = CreateReferenceLineView(this, groupView, slice);
                    if (itemView != null)
                    {
                        var legendText = GetLegendText();
                        itemView._label(GetLabelText());
                        if (legendText != null)
                        {
                            itemView._setLegendText(legendText);
                        }

                        InjectLabelLayout(itemView);
                        ArrayExtensions.Push(_itemViews(), new IChartElement[] { itemView });
                    }
                }
            }
        }

        /// <summary>
        /// Cartesian mode gives a ReferenceLinePlot. Polygonal mode gives a polygon shape when the
        /// value axis is radial and a polyline otherwise. Any other axis mode gives an
        /// AngularGridLine when the value axis is radial and a RadialAxisLine otherwise.
        /// </summary>
        IReferenceLineView CreateReferenceLineView(IReferenceLineOverlay overlay, GroupView groupView, SeriesSlice slice)
        {
            var axisMode = overlay._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
            if (axisMode == AxisMode.Cartesian)
            {
                return new ReferenceLinePlot(overlay, groupView, slice);
            }

            if (axisMode == AxisMode.Polygonal)
            {
                if (IsRadialValue())
                {
                    return new RadialPolygonShape(overlay, groupView, slice);
                }

                return new RadialPolylineShape(overlay, groupView, slice);
            }

            if (IsRadialValue())
            {
                return new AngularGridLine(overlay, groupView, slice);
            }

            return new RadialAxisLine(overlay, groupView, slice);
        }

        /// <summary>
        /// The X axis counts as radial only when axes are swapped, and any other axis only when
        /// they are not. Example: axis Y with swapAxes false returns true; axis X with swapAxes
        /// false returns false.
        /// </summary>
        bool IsRadialValue()
        {
            var axisType = _referenceLineOverlayDefinition()._getReferenceLineOverlayOption().axis;
            var swapAxes = definition._getPlotDefinition()._plotConfigOption.swapAxes;
            if (axisType == AxisType.X)
            {
                return swapAxes;
            }

            return swapAxes == false;
        }
        /// <summary>
        /// Null when the option has no label, so the item view then receives a null label.
        /// </summary>
        string GetLabelText()
        {
            var option = _referenceLineOverlayDefinition()._getReferenceLineOverlayOption();
            if (option.label != null)
            {
                return option.label.text;
            }

            return null;
        }

        string GetLegendText()
        {
            return _referenceLineOverlayDefinition()._getReferenceLineOverlayOption().legendText;
        }

        /// <summary>
        /// Views are initialized before data is pushed into them, so _updateData always reaches an
        /// initialized view.
        /// </summary>
        public override void useData()
        {
            InitializeItemViews();
            UpdateItemData();
        }

        void InitializeItemViews()
        {
            foreach(var itemView in _itemViews())
            {
                itemView.initialize();
            }
        }

        void InjectLabelLayout(IReferenceLineView referenceLineView)
        {
            if (referenceLineView != null)
            {
                // The label layout is chosen by the injector from the plot's plugins and the
                // definition's plugin collection.
                ReferenceLineLabelLayouts.defaultBuildInReferenceLineLabelLayoutInjectors().injectReferenceLineLabelLayout(referenceLineView, definition._getPlotDefinition()._plotConfigOption.plugins, definition._pluginCollection);
            }
        }

        /// <summary>
        /// Data-derived lines take the slice's X or Y list depending on option.axis and aggregate
        /// it according to the option. A view whose slice data has no such list receives no update.
        /// A fixed value is converted once and the same number is given to every view.
        /// </summary>
        void UpdateItemData()
        {
            var option = _referenceLineOverlayDefinition()._getReferenceLineOverlayOption();
            if (option.value == null)
            {
                foreach (var itemView in _itemViews())
                {
                    var referenceLineView = itemView as IReferenceLineView;
                    SeriesSlice slice = referenceLineView._slice();
                    var seriesData = ExtractSeriesData(slice);
                    List<double?> values = null;
                    if (option.axis == AxisType.X)
                    {
                        values = seriesData.XValues;
                    }
                    else
                    {
                        values = seriesData.YValues;
                    }

                    if (values != null)
                    {
                        // Null entries are removed before aggregation, so points without a value
                        // do not count toward it. Example: [1, null, 3] is aggregated as [1, 3].
                        values = values.Where(item => item.HasValue).ToList();

                        var aggregatedValue = ReferenceLineAggregator.aggregate(values, option);
                        referenceLineView._updateData(aggregatedValue);
                    }
                }
            }
            else
            {
                var invertedValue = InvertValue(option.value, option.axis);
                foreach (var itemView in _itemViews())
                {
                    (itemView as IReferenceLineView)._updateData(invertedValue);
                }
            }
        }

        /// <summary>
        /// Subclasses can override this to change how a slice's X and Y lists are gathered for
        /// aggregation.
        /// </summary>
        protected virtual ITrendlineData ExtractSeriesData(SeriesSlice slice)
        {
            return TrendlineDataExtractor.extract(slice, true, false);
        }

        double InvertValue(object value, AxisType axisType)
        {
            return invert(Owner, value, axisType);
        }
        /// <summary>
        /// Walks every group of the plot data model and picks its X or Y dimension. For a dimension
        /// whose default scale type is non-zero, a string value is parsed as a date if a data field
        /// is date-typed, and no dimension values are matched for that group. For other dimensions
        /// it scans the dimension values and replaces the working value with the first match. Later
        /// groups start from the value earlier groups produced.
        /// </summary>
        public double invert(ICartesianPlotView plotView, object value, AxisType axisType)
        {
            object converted = value;
            foreach (var group in plotView._getCartesianPlotDataModel()._groups())
            {
                IDimension dimension = null;
                switch (axisType)
                {
                    case AxisType.X:
                        dimension = group._x();
                        break;
                    case AxisType.Y:
                        dimension = group._y();
                        break;
                }

                if (dimension._getDefinition()._getDefaultScaleType() != 0)
                {
                    var dimensionDefinition = dimension._getDefinition();
                    if (dimensionDefinition == null)
                    {
                        continue;
                    }

                    var fieldDefinitions = dimensionDefinition._getDataFieldDefinitions();
                    for (var index = 0; index < fieldDefinitions.Length; index ++)
                    {
                        var fieldDefinition = fieldDefinitions[index];
                        if (fieldDefinition != null)
                        {
                            if (fieldDefinition._dataField._type() == DataType.Date)
                            {
                                if (ScriptOperators._isString(value))
                                {
                                    converted = EnumHelpers._parseDateByPlatform(NullableConversions._toStringOrNull(value));
                                    // Stops at the first date-typed field; the following continue
                                    // then moves to the next group.
                                    break;
                                }
                            }
                        }
                    }

                    continue;
                }

                foreach (var dimensionValue in dimension._dimensionValues())
                {
                    var rawValue = dimensionValue.rawValue;
                    if (rawValue != null)
                    {
                        // Date raw values are compared numerically. A string input is parsed by
                        // the platform date parser, and any other input is taken as the current
                        // working number.
                        if (DataValueConverter.IsDateTimeValue(rawValue))
                        {
                            var date = (ScriptDate)rawValue;
                            double? number = null;
                            if (ScriptOperators._isString(value))
                            {
                                number = EnumHelpers._parseDateByPlatform(NullableConversions._toStringOrNull(value));
                            }
                            else
                            {
                                // The working value must be a boxed double at this point, because
                                // the unboxing cast throws for any other type.
                                number = (double)converted;
                            }

                            if (number == null)
                            {
                                // A string that fails to parse skips this dimension value rather
                                // than ending the scan.
                                continue;
                            }

                            if (date.valueOf() == number)
                            {
                                converted = dimensionValue._value();
                                break;
                            }

                            continue;
                        }
                    }

                    // Non-date raw values, and null raw values, are compared with data-value type
                    // equality against the working value wrapped as a data value.
                    if (DataValueEqualityComparer._dataValueTypeEqualityComparer._equalsWith(dimensionValue.rawValue, DataValueConverter.FromObject(converted)))
                    {
                        converted = dimensionValue._value();
                        break;
                    }
                }
            }

            // Any value except a rejected validation value goes through DoubleHelper.ToNumber;
            // rejected values go through the script conversion instead.
            if (DoubleHelper.TypeOf(converted) != "GrapeCity.ActiveReports.Core.ReportItems.Chart.Internal.Series.RejectedValidateDataValue")
            {
                return DoubleHelper.ToNumber(converted);
            }

            return ScriptOperators._toNumber(converted);
        }

        /// <summary>
        /// Rebuilt on every access by mapping a sliced copy of the item views, so the list reflects
        /// views added after earlier reads.
        /// </summary>
        public List<IOverlayItem> overlayItems => BuildOverlayItems();
        List<IOverlayItem> BuildOverlayItems() => ArrayExtensions.Map(ArrayExtensions.slice(_itemViews()), itemView => itemView._toOverlayItemModel());
        public IRangeCalculator buildRangePolicy()
        {
            return new ReferenceLineRangePolicy(this);
        }
        /// <summary>
        /// Only this exact interface name returns the overlay itself; any other name falls back to
        /// the base lookup.
        /// </summary>
        public override IInterfaceQuery queryInterface(string interfaceName)
        {
            if (interfaceName == "ref.GrapeCity.ReportItems.Chart.ReferenceLineOverlayView")
            {
                return this;
            }

            return base.queryInterface(interfaceName);
        }
    }
    /// <summary>
    /// Draws one reference line's label. The owning line view and the text, text style and
    /// background style are fixed at construction.
    /// </summary>
    internal class CartesianReferenceLineLabelView : StyledChartElement<IReferenceLineView>, IRectangularBounds, IStyleHolder {
        /// <summary>
        /// Created on the first _textView call and reused after that.
        /// </summary>
        ITextView textView;
        readonly string labelText;
        readonly TextStyle textStyle;
        readonly BackgroundStyle styleOption;
        /// <summary>
        /// Angle and location are stored through the setters and read only at draw time to build
        /// the rotation.
        /// </summary>
        double? textAngle;
        IPoint textLocation;
        public CartesianReferenceLineLabelView(IReferenceLineView referenceLineView, string text, TextStyle textStyle, BackgroundStyle styleOption) : base(referenceLineView) {
            this.labelText = text;
            this.textStyle = textStyle;
            this.styleOption = styleOption;
        }
        public IReferenceLineView _cartesianOverlayReferenceLineItemView()
        {
            return Owner;
        }

        public TextOverflow _textOverflow()
        {
            return default(TextOverflow);
        }

        /// <summary>
        /// A fixed padding of 16 on every side, whatever the text or style.
        /// </summary>
        protected override PaddingOption3 GetPadding()
        {
            return PaddingBuilder._buildPadding(16.0, 16.0, 16.0, 16.0);
        }

        /// <summary>
        /// The text style comes from the plugin-selected policy, which receives the construction
        /// style and the owning line view. It is applied onto an empty style. The text is centered
        /// vertically with default horizontal alignment. Because the view is cached, policy results
        /// are fixed after the first call.
        /// </summary>
        public ITextView _textView()
        {
            if (textView == null)
            {
                var overlayDefinition = _cartesianOverlayReferenceLineItemView()._cartesianReferenceLineOverlayView()._getDefinition();
                var labelTextStyle = ReferenceLineLabelTextStylePolicyBuilders._defaultBuildInReferenceLineLabelTextStylePolicyBuilders()._referenceLineLabelTextStylePolicy(overlayDefinition._getPlotDefinition()._plotConfigOption.plugins, overlayDefinition._pluginCollection)._getTextStyle(textStyle, _cartesianOverlayReferenceLineItemView());
                var style = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
                StyleBuilder._applyAllStyle(style, labelTextStyle);
                textView = new ChartTextView(this, labelText, _textOverflow(), null, default(HAlign), VAlign.Middle, style, null, default(HAlign), null);
            }

            return textView;
        }

        protected override IMeasureInfo MeasureContent(IRenderSurface surface, ISize availableSize)
        {
            return _textView()._measure(surface, availableSize);
        }

        protected override void LayoutChildren(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            _textView()._layout(surface, bounds, state);
        }

        /// <summary>
        /// Rotation applies only when the angle is non-null and non-zero and a location is set.
        /// Every other case clears the transform so a rotation from an earlier draw does not
        /// persist. Example: an angle of 90 with a location set rotates about that point; an angle
        /// of 0 draws unrotated.
        /// </summary>
        protected override void DrawOverlay(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            var angle = _getTextAngle();
            var location = _getTextLocation();
            if (angle != null)
            {
                if (angle != 0.0)
                {
                    if (location != null)
                    {
                        IMatrix rotation = PointTransforms._buildRotateMatrix(angle.Value, location);
                        _textView()._transform = rotation;
                    }
                    else
                    {
                        _textView()._transform = null;
                    }
                }
                else
                {
                    _textView()._transform = null;
                }
            }
            else
            {
                _textView()._transform = null;
            }

            _textView()._render(surface, state);
        }

        public double? _getTextAngle()
        {
            return textAngle;
        }

        public void _setTextAngle(double? angle)
        {
            textAngle = angle;
        }

        public IPoint _getTextLocation()
        {
            return textLocation;
        }

        public void _setTextLocation(IPoint location)
        {
            textLocation = location;
        }

        /// <summary>
        /// Built once and cached in Style. The default border and no fill are applied first, and
        /// styleOption is applied last so its settings override both.
        /// </summary>
        public override IStyle2 _getStyle()
        {
            if (Style == null)
            {
                Style = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
                StyleBuilder._applyStyle(Style, BorderStyles._defaultBorderStyle());
                StyleBuilder._applyFill(Style, ChartColor.None());
                ChartOptionConverter._applyStyleOption(Style, styleOption);
            }

            return Style;
        }
    }
}
