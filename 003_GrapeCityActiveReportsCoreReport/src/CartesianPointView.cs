/*
 * Shows one cartesian data point as formatted number text, optionally preceded by a symbol, inside
 * a rectangle laid out by its series. The symbol definition is resolved lazily from the plot's
 * shape encoding and style, and the text is rebuilt from the point's value and the y-field format
 * on every ResetLayoutData. _measure and RenderContent share the same split: symbol, then a gap,
 * then text. _backgroundShape spans a clamped slice of the x axis around the point's x scale value
 * and the full height of the plot background rectangle, and is cached after first use.
 */
using System.Resources;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class CartesianPointView : CartesianPointViewBase<ICartesianSeriesView, ICartesianPointDataModel>, INumberTextPointView, ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider, IMarkerView, IDataPointValue, IChartItem, IOffsetPoint
    {
        /// <summary>
        /// Set only by RenderSymbol, so _symbol returns null until a symbol has been rendered.
        /// </summary>
        private ISymbol symbolValue;
        /// <summary>
        /// Lazily filled by _symbolDefinition; a null result is not cached, so resolution is
        /// retried on each call while no symbol applies.
        /// </summary>
        private ISymbolDefinition symbolDefinitionValue;
        /// <summary>
        /// Written by ResetLayoutData; RenderContent reads it, so layout must reset before content
        /// is rendered.
        /// </summary>
        private INumericTextValue textNumberContent;
        private readonly string defaultShape;
        private double? xOffsetValue;
        private double? yOffsetValue;

        public string _getDefaultShape()
        {
            return defaultShape;
        }

        public INumericTextValue _getTextNumberContent()
        {
            return textNumberContent;
        }

        private void SetTextNumberContent(INumericTextValue a)
        {
            textNumberContent = a;
        }

        public override IElementView parent
        {
            get { return _getCartesianSeriesView(); }
        }

        public double? xOffset
        {
            get { return xOffsetValue; }
            set { xOffsetValue = value; }
        }

        public double? yOffset
        {
            get { return yOffsetValue; }
            set { yOffsetValue = value; }
        }

        /// <summary>
        /// Builds an agent array sized by a loader value and places a ShapeAttachmentAgent over
        /// this view's overlay item views.
        /// </summary>
        public override AttachmentAgentManager _getAttachmentAgentManager()
        {
            AttachmentAgent[] a = new AttachmentAgent[ChartDataLoader.GetIntValue(1)];
            a[ChartDataLoader.GetIntValue(0)] = new ShapeAttachmentAgent(this, _overlayItemViews());
            return new AttachmentAgentManager(a);
        }

        public ISymbolDefinition _symbolDefinition()
        {
            if (symbolDefinitionValue == null)
            {
                symbolDefinitionValue = CreateSymbolDefinition();
            }

            return symbolDefinitionValue;
        }

        public ISymbol _symbol()
        {
            return symbolValue;
        }

        /// <summary>
        /// Returns null when the plot does not show symbols. Otherwise an aggregate value is taken
        /// only when the shape encoding is a DataFieldBinding, and it is passed with the style
        /// shape, legend shape and default shape to the default resolver policy.
        /// </summary>
        private ISymbolDefinition CreateSymbolDefinition()
        {
            ITextGroupView a = _getPlotView() as ITextGroupView;
            if (a.showSymbol())
            {
                AggregateValue c;
                ICartesianPlotDefinition b = a._getCartesianPlotDefinition();
                ILegendDefinition d = b._encodingsDefinition._getShapeEncodingDefinition();
                if (d is DataFieldBinding)
                {
                    DataFieldBinding h = (object) d as DataFieldBinding;
                    c = _getAggregateValue(h._getFieldDefinition()._dataField, h._aggregate);
                }
                else
                {
                    c = null;
                }

                string e = _getStyleSymbolShape();
                string f = _getLegendShape();
                string g = _getDefaultShape();
                return SymbolDefinitionResolver.defaultSymbolDefinitionGetPolicy()
                    .getSymbolDefinition(b._getSymbolDefinitionProviderList(), c, e, f, g);
            }

            return null;
        }

        public IDimensionValue _getXDimensionValue()
        {
            return model._xValue();
        }

        /// <summary>
        /// Reads the y value encoding of the group's data model. A field definition is taken from
        /// aggregated or x-data-field encodings only; any other encoding, a missing encoding or a
        /// field without a format yields null.
        /// </summary>
        protected string GetYValueFormat()
        {
            IValueEncoding a = GetCartesianGroupView()._getCartesianGroupDataModel()._yValueDefinition();
            if (a != null)
            {
                IDataFieldDefinition b = null;
                if (a is IAggregatedValueEncoding)
                {
                    b = ((object) a as IAggregatedValueEncoding)._getDataFieldDefinition();
                }
                else if (a is IXDataFieldEncoding)
                {
                    b = ((object) a as IXDataFieldEncoding)._getDataFieldDefinition();
                }

                if (b != null && b._format != null)
                {
                    return b._format;
                }
            }

            return null;
        }

        protected string GetTextNumberText()
        {
            return BuildTextNumberContent().Text;
        }

        /// <summary>
        /// Pairs the model's nullable value with the y format and a formatter built from the plot
        /// definition's plugin collection, so text follows the plot's plugins.
        /// </summary>
        protected INumericTextValue BuildTextNumberContent()
        {
            double? b = model._value();
            IFormatter a = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, GetCartesianPlotView()._getDefinition()._pluginCollection);
            return new FormattedLabelValue(b, GetYValueFormat(), a);
        }

        /// <summary>
        /// Computed once and reused through backgroundShapeValue. A missing x scale value falls
        /// back to a loader constant. The low edge is that value minus an offset, raised to the
        /// scale minimum with MathHelper.max; the high edge is value plus offset, lowered to the
        /// scale maximum with MathHelper.min. Both edges pass through the scale model's _value. The
        /// shape is centred between the edges and between the background rectangle's top and
        /// bottom. Abs keeps the size non-negative if the edges come out reversed.
        /// </summary>
        public override IShape _backgroundShape()
        {
            if (backgroundShapeValue == null)
            {
                ICartesianGroupView a = GetCartesianGroupView();
                ITextGroupView o = _getPlotView() as ITextGroupView;
                IAxisView b = a._xAxisView();
                IRectangle c = o._getBackgroundRectangle();
                double? d = a._getXScaleValue(this);
                IAxisScaleModel p = b._scaleModel;
                var q = new double?[ChartDataLoader.GetIntValue(3)];
                q[ChartDataLoader.GetIntValue(0)] = ((!d.HasValue ? 0 : 1) != 0 ? (double) (d.Value) : ChartDataLoader.GetDoubleValue(0)) - ChartDataLoader.GetDoubleValue(29);
                q[ChartDataLoader.GetIntValue(1)] = b._scaleModel._minimum;
                double? e = p._value(MathHelper.max(q));
                IAxisScaleModel v = b._scaleModel;
                var w = new double?[ChartDataLoader.GetIntValue(3)];
                w[ChartDataLoader.GetIntValue(0)] = ((!d.HasValue ? 0 : 1) != 0 ? (double) (d.Value) : ChartDataLoader.GetDoubleValue(0)) + ChartDataLoader.GetDoubleValue(29);
                w[ChartDataLoader.GetIntValue(1)] = b._scaleModel._maximum;
                double? f = v._value(MathHelper.min(w));
                double g = (!e.HasValue ? 0 : 1) != 0 ? (double) (e.Value) : ChartDataLoader.GetDoubleValue(0);
                double h = (!f.HasValue ? 0 : 1) != 0 ? (double) (f.Value) : ChartDataLoader.GetDoubleValue(0);
                double i = c.Top;
                double j = c.bottom;

                backgroundShapeValue = new RotatedShape((g + h) / ChartDataLoader.GetDoubleValue(16), (i + j) / ChartDataLoader.GetDoubleValue(16),
                    MathHelper.abs(h - g),
                    MathHelper.abs(j - i), ChartDataLoader.GetDoubleValue(0));
            }

            return backgroundShapeValue;
        }

        /// <summary>
        /// Applies the calculated and external style between beginTransform and restoreTransform so
        /// the text is measured with the point's own font. Width is symbol width plus text width,
        /// plus a gap only when the symbol width is positive; height is the larger of the two.
        /// </summary>
        public IMeasureInfo _measure(IRenderSurface a, ISize b)
        {
            a.beginTransform();
            ChartElementState e = new ChartElementState();
            IStyle2 f = this._calculateStyle(e);
            StyleBuilder._applyAllStyle(a, f);
            ApplyExternalStyle(a);
            ISize g = a.measureSingleLineString(GetTextNumberText());
            ISize h = null;
            // Without a symbol definition the symbol contributes a zero size, which also removes
            // the gap.
            if (_symbolDefinition() == null)
            {
                h = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
            }
            else
            {
                ISize i = GetSymbolSize(g);
                h = i;
            }

            a.restoreTransform();
            return new MeasureResult(new RegionSize(h.width + g.width + (h.width > ChartDataLoader.GetDoubleValue(0) ? ChartDataLoader.GetDoubleValue(31) : ChartDataLoader.GetDoubleValue(0)),
                MathHelper.larger(h.height, g.height)));
        }

        protected override void ResetLayoutData(IRenderSurface a, IRenderState b)
        {
            base.ResetLayoutData(a, b);
            SetTextNumberContent(BuildTextNumberContent());
        }

        public override void _renderBackground(IRenderSurface a, IRenderState b)
        {

            // Filtered points draw no background.
            if (_isFiltered())
            {
                return;
            }

            // The background is drawn only when a selected background colour exists for this
            // render state.
            IColorOption c = GetSelectedBackgroundColor(b);
            if (c != null)
            {
                IShape d = _backgroundShape();
                if (d != null)
                {
                    a.beginTransform();
                    // Cleared before the fill is applied so opacity from earlier drawing does not
                    // carry over.
                    a.fillOpacity = null;
                    ChartOptionConverter._applyFillOption(a, c);
                    // Only RotatedShape backgrounds are drawn; the rectangle's corner is found
                    // from the centre minus the size divided by a loader constant.
                    if (d is RotatedShape)
                    {
                        a.drawRect(((object) d as RotatedShape).center.X - ((object) d as RotatedShape).Size.width / ChartDataLoader.GetDoubleValue(16),
                            ((object) d as RotatedShape).center.Y - ((object) d as RotatedShape).Size.height / ChartDataLoader.GetDoubleValue(16),
                            ((object) d as RotatedShape).Size.width,
                            ((object) d as RotatedShape).Size.height,
                            null, null);
                    }

                    a.restoreTransform();
                }
            }
        }

        /// <summary>
        /// Style layers are applied in order, so later ones win: the point colour for fill and
        /// stroke, then the calculated style, then any external fill and stroke.
        /// </summary>
        private void RenderSymbol(IRenderSurface a, IRectangle b, IRenderState c)
        {
            a.beginTransform();
            StyleBuilder._clearStyle(a);
            double? g = null;
            IStyle2 d = StyleBuilder._buildStyle(g, null, g, null, g, null, null);
            IColor e = styleBuilder._pointColorBuilder._buildColor(this);
            StyleBuilder._applyFill(d, e);
            StyleBuilder._applyStroke(d, e);
            StyleBuilder._applyStyle(d, _calculateStyle(c));
            if (_externalStyle != null)
            {
                if (_externalStyle.Fill != null)
                {
                    StyleBuilder._applyFill(d, _externalStyle.Fill);
                }

                if (_externalStyle.stroke != null)
                {
                    StyleBuilder._applyStroke(d, _externalStyle.stroke);
                }
            }

            IRectangle f = GetSquareRectangle(b);
            // The created symbol is kept in symbolValue, where _symbol exposes it.
            symbolValue = _symbolDefinition().createSymbol(f, d, g, null);
            symbolValue.render(a, c);

            a.restoreTransform();
            return;
        }

        /// <summary>
        /// Makes a square with the shorter side, centred along the longer side. For example, a
        /// 40×10 rectangle gives a 10×10 square whose Left moves right by 30 divided by the loader
        /// constant, with Top unchanged.
        /// </summary>
        private IRectangle GetSquareRectangle(IRectangle a)
        {
            IRectangle b = a.clone();
            double c = a.width < a.height ? a.width : a.height;
            if (a.width > a.height)
            {
                b.Left = a.Left + (a.width - a.height) / ChartDataLoader.GetDoubleValue(16);
            }
            else if (a.height > a.width)
            {
                b.Top = a.Top + (a.height - a.width) / ChartDataLoader.GetDoubleValue(16);
            }

            b.height = c;
            b.width = c;
            return b;
        }

        protected override void RenderContent(IRenderSurface a, IRenderState b)
        {
            a.beginTransform();
            IStyle2 c = _calculateStyle(b);
            StyleBuilder._applyAllStyle(a, c);
            ApplyExternalStyle(a);
            IRectangle d = _getRectangle().clone();
            // With a symbol, the symbol box is vertically offset by the text-minus-symbol height
            // difference, divided by a loader constant. The text rectangle then moves right past
            // the symbol and gap.
            if (_symbolDefinition() != null)
            {
                ISize e = a.measureSingleLineString(_getTextNumberContent().Text);
                ISize f = GetSymbolSize(e);
                RenderSymbol(a,
                    new Rectangle(d.Left,
                        d.Top + (e.height - f.height) / ChartDataLoader.GetDoubleValue(16),
                        d.width - e.width,
                        f.height), b);
                d.Left += f.width + ChartDataLoader.GetDoubleValue(31);
                d.width -= f.width;
            }

            // When hovered, the text rectangle is scaled by _scale, so hover enlarges the text.
            if (_isHover())
            {
                d = RectangleUtil._scaleRectangle(d, _scale);
            }

            a.drawMultiLineString(_getTextNumberContent().Text, d, (TextOverflow) ChartDataLoader.GetIntValue(0), (HAlign) ChartDataLoader.GetIntValue(1), null,
                null, null);

            a.restoreTransform();
            return;
        }

        /// <summary>
        /// The base side is a loader default, or the text height times a factor when the text has
        /// positive height. It is then scaled by the style symbol size over a loader divisor, so a
        /// style size equal to that divisor leaves it unchanged. The result is always square.
        /// </summary>
        private ISize GetSymbolSize(ISize a)
        {
            double b = ChartDataLoader.GetDoubleValue(43);
            double c;
            if (a.height > ChartDataLoader.GetDoubleValue(0))
            {
                b = a.height * ChartDataLoader.GetDoubleValue(44);
            }

            var d = _getStyleSymbolSize();
            c = ChartDataLoader.GetDoubleValue(36);
            b = b * d / c;
            return new RegionSize(b, b);
        }

        /// <summary>
        /// After the base behaviour, a solid external fill also colours the text, and an external
        /// fill opacity is copied to the text opacity, so the text matches the point colour.
        /// </summary>
        protected override void ApplyExternalStyle(IStyle2 a)
        {
            base.ApplyExternalStyle(a);
            if (_externalStyle != null)
            {
                if (_externalStyle.Fill != null)
                {
                    if (a.Fill is ISolidColor)
                    {
                        a.textFill = (a.Fill as ChartColor).color;
                    }
                }

                if (_externalStyle.fillOpacity != null)
                {
                    a.textOpacity = a.fillOpacity;
                }
            }
        }

        public override bool _isVisible()
        {
            // Points whose value falls outside the axes range skip the base visibility check.
            if (valueIsOutOfAxesRange)
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            return base._isVisible();
        }

        /// <summary>
        /// Hits only at this view's z level and inside its rectangle. A supplied predicate can
        /// reject the hit, and then null is returned.
        /// </summary>
        public override PlotElementInfo _hitTest(IPoint a, int b, IPredicate<PlotElementInfo> c)
        {
            if (_zLevel != b)
            {
                return null;
            }

            IRectangle d = _getRectangle();
            if (d != null)
            {
                if (d.contains(a))
                {
                    PlotElementInfo e = new PlotElementInfo(a, this, this, (ElementType) ChartDataLoader.GetIntValue(19), null);
                    if (c != null)
                    {
                        if (c != null && !(c.predicate(e)))
                        {
                            return null;
                        }
                    }

                    return e;
                }
            }

            return null;
        }
    }
}
