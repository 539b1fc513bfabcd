/*
 * Presents one stock point (high, low, open, close) read from an IStockValuePoint model.
 * _getYValues feeds the display range, and _isAlternate (open below close) chooses the marker
 * style. Data labels and tooltips both parse a text template and evaluate it with a
 * FieldTokenResolver that is given this point. Token lookups go through getTokenValue, which
 * dispatches by group name to one helper per group. The remaining members clip points that fall
 * outside the axes, hit-test by z-level and rectangle, and answer interface queries.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class StockDataPoint2 : CartesianPointViewBase<ICartesianSeriesView, IStockValuePoint>, IStockPointView, ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider, IStockPointModel, IDataPointValue, IChartItem
    {
        /// <summary>
        /// Returns the model the point was built on, not a copy made here.
        /// </summary>
        public IStockValuePoint _getStockValuePointDataModel()
        {
            return model;
        }

        public double? High
        {
            get { return model._getHigh(); }
        }

        public double? Low
        {
            get { return model._getLow(); }
        }

        public double? Open
        {
            get { return model._getOpen(); }
        }

        public double? close
        {
            get { return model._getClose(); }
        }

        /// <summary>
        /// Always four entries in the fixed order high, low, open, close. exceptInvalid is not
        /// consulted, so missing values stay in the list as null.
        /// </summary>
        public override List<double?> _getYValues(bool exceptInvalid)
        {
            return new List<double?>{model._getHigh(), model._getLow(), model._getOpen(), model._getClose()};
        }

        /// <summary>
        /// The largest and smallest of the four values give the top and bottom of the point; for
        /// high 12, low 8, open 9, close 11 this is PreviousValue(12, 8).
        /// </summary>
        public override IPreviousValue _getDisplayValue()
        {
            var vs = _getYValues(false);
            return new PreviousValue(MathHelper.max(ArrayExtensions.toArray(vs)), MathHelper.min(ArrayExtensions.toArray(vs)));
        }

        /// <summary>
        /// A stock point never reports itself as the series maximum or minimum.
        /// </summary>
        public override bool isMax { get { return false; } }
        public override bool isMin { get { return false; } }

        /// <summary>
        /// True only when both open and close exist and close is higher: open 9 and close 11 gives
        /// true, while 11 and 9, equal values or a missing value give false.
        /// </summary>
        public bool _isAlternate()
        {
            var open = model._getOpen();
            var close = model._getClose();
            if (open == null || close == null) return false;
            return open < close;
        }

        /// <summary>
        /// The alternate style is used only when the point is alternate and altStyle is configured;
        /// every other case falls back to style.
        /// </summary>
        private IMarkerStyle _getStyle()
        {
            if (_isAlternate() && GetPlotDefinition()._plotConfigOption.altStyle != null)
            {
                return GetPlotDefinition()._plotConfigOption.altStyle;
            }
            return GetPlotDefinition()._plotConfigOption.style;
        }

        protected override ChartSeriesStyle CreateDataPointStyleOption()
        {
            var gshapeoption = new ChartSeriesStyle(
                _getStyle()
                );

            // An alternate point with no altStyle keeps the ordinary style but loses its fill,
            // which is how rising points differ from falling ones in that case.
            if (_isAlternate() && GetPlotDefinition()._plotConfigOption.altStyle == null)
            {
                gshapeoption.Fill = null;
            }

            var seriesDataModel = _getCartesianSeriesView()._getCartesianSeriesDataModel();
            // The series-level style is merged in after the fill decision above.
            StyleOptionMerger._mergeToInternalDataPointStyleOption(gshapeoption, seriesDataModel._seriesStyle());

            return gshapeoption;
        }

        /// <summary>
        /// A label is built only when text encodings exist. A template text is preferred, a legend
        /// template built from the encodings is the fallback, and a null or empty result means no
        /// label.
        /// </summary>
        protected override ITextHolder CreateDataLabel()
        {
            var formats =
                _getPlotView()._getDefinition()._getEncodingsDefinition()._textEncodingDefinitions;
            string content = null;
            if (formats != null && formats.Count > 0)
            {
                content = GetTemplateText();
                if (content == null)
                {
                    content = BuildLegendTemplate(formats);
                }
            }

            if (content == null || content == "")
            {
                return null;
            }

            var syntaxEngine = TemplateParser._defaultSyntaxEngine();
            var expression = syntaxEngine.parse(content);

            var plugins = GetPlotDefinition()._plotConfigOption.plugins;
            var pluginCollection = GetPlotDefinition()._pluginCollection;
            // This point is passed as the resolver, and it implements ITokenValueResolver and
            // IIdentifierResolver, so tokens in the template are answered by this class.
            var dataModel = new FieldTokenResolver(this, formats, GetCartesianPlotView()._stringFormatting(), this);
            // The label's own Text.format is layered in through FormatOverrideResolver; the
            // tooltip path passes this point directly instead.
            var textFormat = new FormatOverrideResolver(Text.format, this);
            var text = syntaxEngine.evaluate(expression, new FormatContext(dataModel, this, textFormat), plugins, pluginCollection);


            // The evaluated text is split into lines, and a null or empty line list produces no
            // label.
            var lines = _toLines(text);
            if (lines != null && lines.Count > 0)
            {
                return new PointLabel(lines, this);
            }

            return null;
        }

        /// <summary>
        /// Uses the same parse-and-evaluate steps as the data label. It reads the tooltip
        /// encodings, prefers the template from tooltipOption and builds one from the encodings
        /// when that is null, then converts the result with ToHtml.
        /// </summary>
        public override string _createTooltipHtmlContent(TooltipOption tooltipOption)
        {
            var encodings = GetCartesianPlotView()._getCartesianPlotDefinition()._encodingsDefinition._tooltipEncodingDefinitions;
            string content = null;
            if (encodings != null && encodings.Count > 0)
            {
                content = GetTooltipTemplate(tooltipOption);
                if (content == null)
                {
                    content = BuildTooltipTemplate(encodings);
                }
            }

            var syntaxEngine = TemplateParser._defaultSyntaxEngine();
            var expression = syntaxEngine.parse(content);

            var plugins = GetPlotDefinition()._plotConfigOption.plugins;
            var pluginCollection = GetPlotDefinition()._pluginCollection;
            var dataModel = new FieldTokenResolver(this, encodings, GetCartesianPlotView()._stringFormatting(), this);
            var text = syntaxEngine.evaluate(expression, new FormatContext(dataModel, this, this), plugins, pluginCollection);
            
            return ToHtml(text);
        }

        /// <summary>
        /// Builds one value section per distinct field name, joined by "&lt;br/&gt;".
        /// </summary>
        protected override string BuildTooltipTemplate(List<IAggregatedFieldEncoding> formats)
        {
            var parts = new List<string>();
            var names = new List<string>();
            // The leading empty part makes the joined text start with "<br/>"; fields high, low,
            // high give "", the high section and the low section, so the result is "<br/>" + high
            // + "<br/>" + low.
            ArrayExtensions.Push(parts, "");
            foreach (var format in formats)
            {
                var name = format._getFieldDefinition()._dataField._name;
                // A field name already seen is skipped, so the first encoding's formatter wins for
                // that name.
                if (ArrayExtensions.AnyMatch(names, key => key == name))
                    continue;
                var formatter = format._getFieldDefinition()._format;
                ArrayExtensions.Push(parts, TemplateStringHelper.getTemplateValueSection(name, formatter, true));
                ArrayExtensions.Push(names, name);
            }

            return ArrayExtensions.Join(parts, "<br/>");
        }

        /// <summary>
        /// The rectangle shape is built on first use and cached in backgroundShapeValue for later
        /// calls.
        /// </summary>
        public override IShape _backgroundShape()
        {
            if (backgroundShapeValue == null)
                backgroundShapeValue = BuildRectangleShape();
            return backgroundShapeValue;
        }

        /// <summary>
        /// Only points flagged as outside the axis range are checked here. Such a point is hidden
        /// when its outline misses the plot rectangle; in every other case base._isVisible decides.
        /// </summary>
        public override bool _isVisible()
        {
            if (valueIsOutOfAxesRange)
            {
                var outline = _getOutlineRectangle();
                IRectangle validPlotRect = null;
                var groupView = GetCartesianGroupView();
                var categoryAxisView = groupView._xAxisView();
                var valueAxisView = groupView._yAxisView();
                // The plot rectangle comes from the value axis if it measures labels, else from
                // the category axis, else from the plot view itself.
                if (valueAxisView is IAxisLabelMeasure)
                {
                    validPlotRect = (valueAxisView as IAxisLabelMeasure)._plotRect();
                }
                else if (categoryAxisView is IAxisLabelMeasure)
                {
                    validPlotRect = (categoryAxisView as IAxisLabelMeasure)._plotRect();
                }
                else
                {
                    validPlotRect = GetCartesianPlotView()._rectangle();
                }

                if (!outline.intersectsWith(validPlotRect))
                {
                    return false;
                }
            }
            
            return base._isVisible();
        }

        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> filter)
        {
            // Points on other z-levels, points with no rectangle and positions outside the
            // rectangle are not hits. A hit can still be rejected by the optional filter.
            if (_zLevel != zLevel) return null;
            var rect = _getRectangle();
            if (rect == null)
                return null;
            if (!rect.contains(point))
            {
                return null;
            }
            var result = new PlotElementInfo(point, this, this, GrapeCity.DataVisualization.Options.ElementType.Point, null);
            if (filter != null && !filter.predicate(result))
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// For "index" the series group returns the same literal that each value group uses. For
        /// "count" it returns the point's x value, or null when there is none. Other fields give
        /// null.
        /// </summary>
        private IStringFormatter getSeriesTokenValue(string field)
        {
            if(field == "index")
            {
                return new FormattedValue((AggregateValue)"{}.index", GetCartesianPlotView()._stringFormatting());
            }
            if(field == "count")
            {
                var xValue = _getXValue();
                if(xValue!= null)
                {
                    return new FormattedValue(xValue, GetCartesianPlotView()._stringFormatting());
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// The high, low, open and close helpers share one pattern: "index" gives the index
        /// literal, "count" gives that value or null when it is missing, and any other field gives
        /// null.
        /// </summary>
        private IStringFormatter getHighTokenValue(string field)
        {
            if(field == "index")
            {
                return new FormattedValue((AggregateValue)"{}.index", GetCartesianPlotView()._stringFormatting());
            }
            if(field == "count")
            {
                var value = High;
                if (value != null)
                {
                    return new FormattedValue((AggregateValue)value, GetCartesianPlotView()._stringFormatting());
                }
                return null;
            }
            return null;
        }

        private IStringFormatter getLowTokenValue(string field)
        {
            if(field == "index")
            {
                return new FormattedValue((AggregateValue)"{}.index", GetCartesianPlotView()._stringFormatting());
            }
            if(field == "count")
            {
                var value = Low;
                if (value != null)
                {
                    return new FormattedValue((AggregateValue)value, GetCartesianPlotView()._stringFormatting());
                }
                return null;
            }
            return null;
        }
        
        protected IStringFormatter GetOpenToken(string field)
        {
            if(field == "index")
            {
                return new FormattedValue((AggregateValue)"{}.index", GetCartesianPlotView()._stringFormatting());
            }
            if(field == "count")
            {
                var value = Open;
                if (value != null)
                {
                    return new FormattedValue((AggregateValue)value, GetCartesianPlotView()._stringFormatting());
                }
                return null;
            }
            return null;
        }

        protected IStringFormatter GetCloseToken(string field)
        {
            if(field == "index")
            {
                return new FormattedValue((AggregateValue)"{}.index", GetCartesianPlotView()._stringFormatting());
            }
            if(field == "count")
            {
                var value = close;
                if (value != null)
                {
                    return new FormattedValue((AggregateValue)value, GetCartesianPlotView()._stringFormatting());
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// For "type" this returns the y encoding's label, or null when either is missing. For
        /// "index" it returns an OhlcValue carrying all four values. Any other field is read by
        /// name as a property of that value and converted through DataValueConverter, giving null
        /// when no value comes back.
        /// </summary>
        private IStringFormatter __getMarkerValue(string type)
        {
            var yEncoding =
                _getCartesianSeriesView()._getCartesianGroupView()._getCartesianGroupDataModel()._yValueDefinition();

            if (type == "type")
            {
                if (yEncoding != null)
                {
                    var label = yEncoding._getLabel();
                    if (label != null)
                    {
                        return new FormattedValue((AggregateValue)label, GetCartesianPlotView()._stringFormatting());
                    }
                }

                return null;
            }

            IStockValue dm = new OhlcValue(High, Low, Open, close, GetCartesianPlotView()._stringFormatting());
            if (dm != null)
            {
                if (type == "index")
                {
                    return new OhlcValue(dm.High, dm.Low, dm.Open, dm.close, GetCartesianPlotView()._stringFormatting());
                }
                var pv = DataValueConverter.FromObject(new PropertyAccessor(type)._getValue(dm));
                if (pv != null)
                {
                    return new FormattedValue(pv, GetCartesianPlotView()._stringFormatting());
                }
            }
            return null;
        }

        /// <summary>
        /// For "type" this returns the x encoding's label when the encoding is an
        /// IEncodingLabelSource and the label is set. For "index" it returns the x value. Any other
        /// field gives null.
        /// </summary>
        private IStringFormatter getXTokenValue(string field)
        {
            if (field == "type")
            {
                var xEncoding = GetCartesianGroupView()._getCartesianGroupDataModel()._xEncodingDefinition();
                if (xEncoding is IEncodingLabelSource)
                {
                    var label = (xEncoding as IEncodingLabelSource)._getLabel();
                    if (label != null)
                    {
                        return new FormattedValue((AggregateValue)label, GetCartesianPlotView()._stringFormatting());
                    }
                }

                return null;
            }

            if (field == "index")
            {
                var xValue = _getXValue();
                if (xValue != null)
                {
                    return new FormattedValue(xValue, GetCartesianPlotView()._stringFormatting());
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// Works only with category x encodings, and a null index means the first data field. For
        /// example, index null with two data fields reads field 0, while index 2 or -1 gives null.
        /// </summary>
        private IStringFormatter getGroupTokenValue(string field, double? index)
        {
            var xEncoding = GetCartesianGroupView()._getCartesianGroupDataModel()._xEncodingDefinition();
            if (xEncoding is ICategoryEncodingDefinition)
            {
                if (index == null)
                {
                    index = 0;
                }
                var dataFields = (xEncoding as ICategoryEncodingDefinition)._dataFieldDefinitions;
                if (dataFields != null && index >= 0 && index < dataFields.Count)
                {
                    // For "index" this returns the chosen field's label, and for "count" it
                    // returns that field's count aggregate; other fields give null.
                    if (field == "index")
                    {
                        var label = ArrayExtensions.Get(dataFields, index)._label;
                        if (label != null)
                        {
                            return new FormattedValue((AggregateValue)label, GetCartesianPlotView()._stringFormatting());
                        }

                        return null;
                    }

                    if (field == "count")
                    {
                        var xValue = _getAggregateValue(ArrayExtensions.Get(dataFields, index)._dataField, GrapeCity.DataVisualization.Options.Aggregate.count);
                        if (xValue != null)
                        {
                            return new FormattedValue(xValue, GetCartesianPlotView()._stringFormatting());
                        }

                        return null;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Group names are compared exactly, so a null group, an unknown group or a group spelled
        /// in another case gives null. The other parameters go to the matching helper, and only
        /// "group" uses index.
        /// </summary>
        public override IStringFormatter getTokenValue(string group, string field, double? index)
        {
            if (group == null)
            {
                return null;
            }

            if (group == "series")
            {
                return getSeriesTokenValue(field);
            }

            if (group == "high")
            {
                return getHighTokenValue(field);
            }

            if (group == "low")
            {
                return getLowTokenValue(field);
            }

            if (group == "open")
            {
                return GetOpenToken(field);
            }

            if (group == "close")
            {
                return GetCloseToken(field);
            }

            if (group == "x")
            {
                return getXTokenValue(field);
            }

            if (group == "group")
            {
                return getGroupTokenValue(field, index);
            }

            if (group == "marker")
            {
                return __getMarkerValue(field);
            }

            return null;
        }

        /// <summary>
        /// "StockValuePoint" is answered by this point itself; every other name is left to the base
        /// class.
        /// </summary>
        public override IInterfaceQuery queryInterface(string typeName)
        {
            if (typeName == "StockValuePoint")
                return this;
            else
                return base.queryInterface(typeName);
        }
    }
}
