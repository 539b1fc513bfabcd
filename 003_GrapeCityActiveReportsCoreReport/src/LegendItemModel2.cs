/*
 * Models one chart legend entry. It holds the entry's data, a label view and a symbol view, and
 * tracks hover and selection. `_measure` sizes the label and symbol for the legend's label
 * position and stores the results in `itemSize` and `symbolSize`. `_layout` then reuses that
 * stored `symbolSize` to place the symbol rectangle and the label and to set the item's bounds, so
 * measuring has to come first. Rendering draws the label and then the symbol. Label styling is
 * built lazily from text style options layered from chart config down to the item, with
 * filtered-out and hover styles applied over it.
 */
using System.Collections.Generic;
using dv83 = GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendItemModel2: ChartElement3<ILegendView>, ILegendItemView, IView, IInterfaceQuery, IHoverable, ISelectable, IMeasurable, ILegendItemModel, IElementView, IChartBinding, IShapeContainer
    {
        private readonly ILegendItemLabelView _labelView;
        private readonly ItemSymbolView _symbolView;
        /// <summary>
        /// Starts as `Rectangle.ReadOnlyRect` and is replaced by `SetRectangle` during layout; hit
        /// testing and `CreateShape` read it.
        /// </summary>
        private IRectangle _bounds = Rectangle.ReadOnlyRect;
        private bool _selected;
        private bool _hovered;
        /// <summary>
        /// Stays null until `LayoutItem` runs; `RenderSymbol` passes it to the symbol's `render`.
        /// </summary>
        private IRectangle _symbolRect;
        /// <summary>
        /// Created either by `_setFilteredOutLabelStyleByOption` or lazily in
        /// `UpdateFilteredOutLabelStyle`. It is only handed out while `Data._filtered` is true.
        /// </summary>
        private IStyle2 _filteredOutLabelStyle;
        private IStyle2 _filteredOutSymbolStyleValue;
        /// <summary>
        /// Built on first use by `GetLabelStyle` and reused afterwards, so options changed later
        /// are not read again.
        /// </summary>
        private IStyle2 _labelStyle;
        private IStyle2 _hoverStyle;
        private ILegendItemData _itemData;
        /// <summary>
        /// `itemSize` and `symbolSize` are written at the end of `_measure`; `LayoutItem` reads
        /// `symbolSize` back.
        /// </summary>
        private ISize _itemSize;
        private ISize _symbolSize;
        
        public LegendItemModel2(ILegendView a, ILegendItemData b) : base(a)
        {
            // `Data` is assigned first. The label and symbol views are created once here and kept
            // in readonly fields for the item's lifetime.
            Data = b;
            _labelView = b._getLegendItemLabelViewBuilder()._buildLegendItemLabelView(this);
            _symbolView = new ItemSymbolView(this);
        }
        
        protected void NotifyHoverChanged()
        {
            // Pushes the current hover flag into the label view so the label can react to it.
            _labelView._updateHover(_isHover());
        }

        public dv83::ElementType ElementType => dv83::ElementType.LegendItem;
        
        public IElementView parent => _getLegendView();

        public string title => Data._title();

        public double? Size => Data.Size;

        public IColor color => Data._color();

        public string shape => Data._shape;

        public ILabelText label => GetLabelView();
        
        public SymbolModel symbol => GetSymbolView();

        public bool visible
        {
            get => _visible;
            set => _visible = value;
        }

        public bool selected
        {
            get => _isSelected();
            set => _updateSelected(value);
        }

        public bool hover
        {
            get => _isHover();
            set => _updateHover(value);
        }
        
        public List<IElementView> relatedModels()
        {
            // Only `SortableLegendItem` data carries related point views. Any other data yields a
            // new empty list.
            if (Data is SortableLegendItem a)
            {
                return ArrayExtensions.asArray<IElementView>(a._getRelatedPointViews());
            }
            return new List<IElementView>();
        }

        public bool _isSelected() => _selected;

        /// <summary>
        /// Unlike `_updateHover`, a selection change notifies nothing; it only stores the flag.
        /// </summary>
        public void _updateSelected(bool a)
        {
            if (_selected != a)
            {
                _selected = a;
            }
        }

        
        public bool _isHover() => _hovered;

        public void _updateHover(bool a)
        {
            // The label view is notified only on an actual change, so setting the same value twice
            // does not call `NotifyHoverChanged` again.
            if(_hovered != a)
            {
                _hovered = a;
                NotifyHoverChanged();
                
            }
        }

        /// <summary>
        /// Each read builds a new list holding one unrotated shape centred on the current bounds.
        /// </summary>
        public List<IShape> shapes => new List<IShape>() {CreateShape()};

        public override IInterfaceQuery queryInterface(string a)
        {
            // These three keys are answered by this item itself; every other key is passed to the
            // base class.
            return a == "cc.c" || a == "cc.d" || a == "cc.e" ? this : base.queryInterface(a);
        }
        
        public ILegendItemData Data
        {
            get => _itemData;
            private set => _itemData = value;
        }

        public ISize itemSize
        {
            get => _itemSize;
            set => _itemSize = value;
        }
        
        public ISize symbolSize
        {
            get => _symbolSize;
            set => _symbolSize = value;
        }
        
        /// <summary>
        /// A null option leaves the style untouched. A non-null option is merged into the existing
        /// style, or into a new one, so repeated calls accumulate.
        /// </summary>
        public void _setFilteredOutLabelStyleByOption(TextStyle a)
        {
            if (!(a is null))
            {
                if(_filteredOutLabelStyle is null)
                {
                    _filteredOutLabelStyle = StyleBuilder._buildStyle(null);
                }
                ChartOptionConverter._applyTextStyleOption(_filteredOutLabelStyle, a);
            }
        }
        
        public IStyle2 _getFilteredOutLabelStyle()
        {
            // Returns null when the data is not filtered. `ApplyStyles` then receives null for
            // this layer.
            if(Data._filtered)
            {
                return _filteredOutLabelStyle;
            }
            return null;
        }

        public IStyle2 _filteredOutSymbolStyle
        {
            get => _filteredOutSymbolStyleValue;
            set => _filteredOutSymbolStyleValue = value;
        }

        public IRectangle _rectangle() => _bounds;

        public IRectangle _symbolRectangle() => _symbolRect;

        public void _initWithOption(LegendItem a)
        {
            Data._applyOption(a);
        }
        
        /// <summary>
        /// The item-level text style taken from the data's own option, or null when the data has no
        /// option.
        /// </summary>
        public TextStyle _textStyle()
        {
            if(!(Data._getOption() is null))
            {
                return Data._getOption().textStyle;
            }
            return null;
        }
        
        public ILegendView _getLegendView() => Owner;
        
        /// <summary>
        /// Converts the resolved padding into a `Thickness` in left, top, right, bottom order. It
        /// returns null when no level defines item padding.
        /// </summary>
        public IEdgeBox _itemMargin()
        {
            PaddingOption3 a = GetItemPadding();
            if (!(a is null))
            {
                return new Thickness(a.left.value, a.top.value, a.right.value, a.bottom.value);
            }
            return null;
        }
        /// <summary>
        /// Looks for item padding first on the data's legend option, then on the plot area's legend
        /// option, then on the config legend option. The first non-null value wins.
        /// </summary>
        private PaddingOption3 GetItemPadding()
        {
            PaddingOption3 a = Data._legend._getOption().itemPadding;
            if (!(a is null)) {
                return a;
            }
            IPlotView2 b = _getLegendView()._getPlotAreaView();
            a = b._getDefinition()._plotAreaOption.legend.itemPadding;
            if (!(a is null)) {
                return a;
            }
            a = b._getDefinition()._getDvConfigOption().legend.itemPadding;
            if (!(a is null)) {
                return a;
            }
            return null;
        }
        
        public dv83::TextOverflow _textOverflow() => GetLabelView()._textOverflow();
        
        public override PlotElementInfo _hitTest(IPoint a, int b, IPredicate<PlotElementInfo> c)
        {
            // A different z level ends the test at once with null, without consulting the base
            // class.
            if(_zLevel != b) {
                return null;
            }
            PlotElementInfo d = null;
            IRectangle e = _rectangle();
            if (!(e is null))
            {
                // Inside the bounds, the label is tested first and then the symbol. If neither
                // reports a hit, the item itself is the hit.
                if(e.contains(a))
                {
                    ILegendItemLabelView f = GetLabelView();
                    if (!(f is null))
                    {
                        d = f._hitTest(a, b, c);
                        if(!(d is null))
                        {
                            return d;
                        }
                    }
                    ItemSymbolView g = GetSymbolView();
                    if (!(g is null))
                    {
                        d = g._hitTest(a, b, c);
                        if(!(d is null))
                        {
                            return d;
                        }
                    }
                    d = new PlotElementInfo(a, this, this, dv83::ElementType.LegendItem, null);
                    // A non-null predicate that rejects the item's info makes the test return null
                    // rather than falling through to the base class. Without a predicate, the info
                    // is returned as is.
                    if (!(c is null))
                    {
                        if(c is null || !c.predicate(d))
                        {
                            return null;
                        }
                    }
                    return d;
                }
            }
            // Reached when there are no bounds or the point lies outside them.
            return base._hitTest(a, b, c);
        }

        public IMeasureInfo _measure(IRenderSurface a, ISize b)
        {
            PaddingOption3 c;
            ISize d, e, f, g, h;
            a.beginTransform();
            // Prepares the filtered-out style before any `ApplyStyles` call made during
            // measurement.
            UpdateFilteredOutLabelStyle(a);
            // Cloned so that the padding subtraction below does not change the caller's size.
            b = b.clone();
            c = GetPadding();
            
            if(!(c is null))
            {
                // `GetPadding` builds padding from zeros, so with its current values this
                // subtraction and the later re-addition leave the sizes as they are.
                b.width -= c.left.value + c.right.value;
                b.height -= c.top.value + c.bottom.value;
            }
            d = new RegionSize(0, 0);
            // Binds the symbol to this item before its size is measured.
            Data._getSymbol()._bindLegendItem(this);
            f = MeasureReferenceSize(a);
            g = MeasureSymbolSize(a, f);
            // With overflow mode 0, the label gets the full available size. Otherwise, for label
            // positions cast to 0 or 2, the symbol width plus the item space is removed from the
            // label's width budget first.
            if ((int)_textOverflow() == 0) {
                e = MeasureLabel(_labelView, a, b);
            } else {
                h = b.clone();
                if ((int)_getLegendView()._labelPosition() == 0 || (int)_getLegendView()._labelPosition() == 2) {
                    h.width -= (g.width + GetItemSpace());
                }
                e = MeasureLabel(_labelView, a, h);
            }
            // An empty label takes the reference height, so the item still has a row height.
            if (e.width == 0 && e.height == 0) {
                e.height = f.height;
            }
            dv83::Position i = _getLegendView()._labelPosition();
            // For Left/Right, the width is label + symbol + space and the height is the taller of
            // the two. Example: label 40x12, symbol 10x10, space 2 gives 52x12. For Top/Bottom,
            // the width is the wider one and the height is the sum plus space, so the same inputs
            // give 40x24.
            switch (i)
            {
                case dv83::Position.Left:
                    d.width += e.width + g.width + GetItemSpace();
                    d.height += g.height > e.height ? g.height : e.height;
                    break;
                case dv83::Position.Right:
                    d.width += e.width + g.width + GetItemSpace();
                    d.height += g.height > e.height ? g.height : e.height;
                    break;
                case dv83::Position.Top:
                    d.width += e.width > g.width ? e.width : g.width;
                    d.height += g.height + e.height + GetItemSpace();
                    break;
                case dv83::Position.Bottom:
                    d.width += e.width > g.width ? e.width : g.width;
                    d.height += g.height + e.height + GetItemSpace();
                    break;
            }
            d.width += c.left.value + c.right.value;
            d.height += c.top.value + c.bottom.value;
            // The result is clamped to the available size after the padding is added back.
            if(d.width > b.width) {
                d.width = b.width;
            }
            if (d.height > b.height) {
                d.height = b.height;
            }
            a.restoreTransform();
            // Clones are stored so that later edits to the local sizes do not reach the stored
            // ones.
            itemSize = d.clone();
            symbolSize = g.clone();
            return new MeasureResult(d);
        }

        public void _layout(IRenderSurface a, IRectangle b, IRenderState c)
        {
            // Relies on `symbolSize` stored by a prior `_measure`.
            LayoutItem(a, b, c);
        }
        
        private void SetRectangle(IRectangle a)
        {
            _bounds = a;
        }

        private IShape CreateShape()
        {
            return new RotatedShape(_bounds.center.X, _bounds.center.Y, _bounds.width, _bounds.height, 0);
        }
        
        protected override string GetGroupName() => "legend-item";
        
        private ILegendItemLabelView GetLabelView() => _labelView;
        
        private ItemSymbolView GetSymbolView() => _symbolView;
        
        private PaddingOption3 GetPadding()
        {
            return PaddingBuilder._buildPadding(0, 0, 0, 0);
        }

        private IStyle2 GetLabelStyle()
        {
            if(_labelStyle is null)
            {
                _labelStyle = StyleBuilder._buildStyle(null);
                ChartOptionConverter._applyTextStyleOption(_labelStyle, _getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().textStyle);
                ChartOptionConverter._applyTextStyleOption(_labelStyle, _getLegendView()._getPlotAreaView()._getDefinition()._plotAreaOption.textStyle);
                ChartOptionConverter._applyTextStyleOption(_labelStyle, _getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.textStyle);
                ChartOptionConverter._applyTextStyleOption(_labelStyle, _getLegendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.textStyle);
                ChartOptionConverter._applyTextStyleOption(_labelStyle, _getLegendView()._option.textStyle);
                ChartOptionConverter._applyTextStyleOption(_labelStyle, _textStyle());
            }
            return _labelStyle;
        }
        
        private IStyle2 GetHoverStyle()
        {
            // Returns null when not hovered, so `ApplyStyles` adds no hover layer.
            if(_isHover())
            {
                // Built from config legend, plot area legend and legend view hover styles, then
                // cached.
                if(_hoverStyle is null) {
                    _hoverStyle = StyleBuilder._buildStyle(null);
                    ChartOptionConverter._applyTextStyleOption(_hoverStyle, _getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.hoverStyle);
                    ChartOptionConverter._applyTextStyleOption(_hoverStyle, _getLegendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.hoverStyle);
                    ChartOptionConverter._applyTextStyleOption(_hoverStyle, _getLegendView()._option.hoverStyle);
                }
                return _hoverStyle;
            }
            return null;
        }
        
        protected virtual double GetItemSpace()
        {
            // Item space is looked up on the config legend first, then on the plot area legend,
            // then on the data's legend option. If none is set it falls back to 2. This is a
            // different order from `GetItemPadding`.
            if(_getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.itemSpace != null)
            {
                return (double)_getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.itemSpace.value;
            }
            if(_getLegendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.itemSpace != null)
            {
                return (double)_getLegendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.itemSpace.value;
            }
            if(Data._legend._getOption().itemSpace != null)
            {
                return (double)Data._legend._getOption().itemSpace.value;
            }
            return 2;
        }
        
        private ISize MeasureReferenceSize(IRenderSurface a)
        {
            ISize b;
            // Measures a fixed sample string under the current label styles and returns a square
            // whose side is the larger of its width and height.
            a.beginTransform();
            ApplyStyles(a);
            b = a.measureSingleLineString("90427");
            a.restoreTransform();
            double c = MathHelper.larger(b.width, b.height);
            return new RegionSize(c, c);
        }
        
        private ISize MeasureLabel(ILegendItemLabelView a, IRenderSurface b, ISize c)
        {
            ISize d;
            // The label is measured inside its own transform scope so the applied styles are
            // undone afterwards.
            b.beginTransform();
            ApplyStyles(b);
            d = a._measure(b, c).Size;
            
            b.restoreTransform();
            return d;
        }
        
        protected void LayoutItem(IRenderSurface a, IRectangle b, IRenderState c)
        {
            a.beginTransform();
            PaddingOption3 d = GetPadding();
            
            IRectangle e = b.clone();
            if (!(d is null))
            {
                e = new Rectangle(b.Left + d.left.value, b.Top + d.top.value, b.width - d.left.value - d.right.value, b.height - d.top.value - d.bottom.value);
            }
            
            // `h` refers to the stored `symbolSize` object itself, so the width or height
            // overrides below also change `symbolSize`.
            ISize f, g, h, i;
            IRectangle j;
            
            f = new RegionSize(0, 0);
            g = MeasureReferenceSize(a);
            h = symbolSize;
            // Repeats the label sizing from `_measure`, now against the padded content rectangle.
            if((int)_textOverflow() == 0)
            {
                f = MeasureLabel(_labelView, a, e.Size);
            }
            else
            {
                j = e.clone();
                if((int)_getLegendView()._labelPosition() == 0 || (int)_getLegendView()._labelPosition() == 2)
                {
                    j.width -= (h.width + GetItemSpace());
                }
                f = MeasureLabel(_labelView, a, j.Size);
            }
            if(f.width == 0 && f.height == 0)
            {
                f.height = g.height;
            }
            // The legend-wide symbol size from the render state overrides the symbol width for
            // Left/Right when orientation is not 0. It overrides the symbol height for Top/Bottom
            // when orientation is 0.
            i = c._legendSymbolSize;
            dv83::Position k = _getLegendView()._labelPosition();
            switch(k)
            {
                case dv83::Position.Left:
                    double l;
                    l = MathHelper.larger(f.height, h.height);
                    // With orientation 0, the row height becomes the full content height instead
                    // of the taller of label and symbol.
                    if ((int)Owner._orientation() == 0)
                    {
                        l = e.height;
                    } else if (!(i is null)) {
                        h.width = i.width;
                    }
                    // Left puts the symbol at the right edge of the content and the label at its
                    // left edge, both centred vertically in the row.
                    _symbolRect = new Rectangle(e.right - h.width, e.Top + (l - h.height) / 2, h.width, h.height);
                    LayoutLabel(a, c, new Rectangle(e.Left, e.Top + (l - f.height) / 2, f.width, f.height));
                    // The bounds keep the full given width and take the row height plus the
                    // vertical padding.
                    SetRectangle(new Rectangle(b.Left, b.Top, b.width, l + d.top.value + d.bottom.value));
                    break;
                case dv83::Position.Right:
                    double m;
                    m = MathHelper.larger(f.height, h.height);
                    if ((int)Owner._orientation() == 0)
                    {
                        m = e.height;
                    } else if (!(i is null)) {
                        h.width = i.width;
                    }
                    // Example for Right: content starting at 0,0 with a 10x10 symbol, a 40x12
                    // label, space 2 and orientation not 0 gives m = 12. The symbol lands at (0,
                    // 1, 10, 10) and the label at (12, 0, 40, 12).
                    _symbolRect = new Rectangle(e.Left, e.Top + (m - h.height) / 2, h.width, h.height);
                    LayoutLabel(a, c, new Rectangle(e.Left + h.width + GetItemSpace(), e.Top + (m - f.height) / 2, f.width, f.height));
                    SetRectangle(new Rectangle(b.Left, b.Top, b.width, m + d.top.value + d.bottom.value));
                    break;
                case dv83::Position.Top:
                    double n;
                    n = MathHelper.larger(f.width, h.width);
                    if ((int)Owner._orientation() == 0)
                    {
                        if(!(i is null)) {
                            h.height = i.height;
                        }
                    }else {
                        n = e.width;
                    }
                    // Top puts the label above and the symbol below it, separated by the item
                    // space, each centred horizontally in `n`.
                    _symbolRect = new Rectangle(e.Left + (n - h.width) / 2, e.Top + f.height + GetItemSpace(), h.width, h.height);
                    LayoutLabel(a, c, new Rectangle(e.Left + (n - f.width) / 2, e.Top, f.width, f.height));
                    SetRectangle(new Rectangle(b.Left, b.Top, n + d.left.value + d.right.value, h.height + f.height + GetItemSpace() + d.top.value + d.bottom.value));
                    break;
                case dv83::Position.Bottom:
                    double o;
                    o = MathHelper.larger(f.width, h.width);
                    if ((int)Owner._orientation() == 0)
                    {
                        if(!(i is null)) {
                            h.height = i.height;
                        }
                    }else {
                        o = e.width;
                    }
                    // Bottom is the mirror of Top: the symbol is at the content top and the label
                    // sits below it after the item space.
                    _symbolRect = new Rectangle(e.Left + (o - h.width) / 2, e.Top, h.width, h.height);
                    LayoutLabel(a, c, new Rectangle(e.Left + (o - f.width) / 2, e.Top + h.height + GetItemSpace(), f.width, f.height));
                    SetRectangle(new Rectangle(b.Left, b.Top, o + d.left.value + d.right.value, h.height + f.height + GetItemSpace() + d.top.value + d.bottom.value));
                    break;
            }
            a.restoreTransform();
        }
        
        private void LayoutLabel(IRenderSurface a, IRenderState b, IRectangle c)
        {
            a.beginTransform();
            // The label is laid out under the same styles used to measure it, so its text metrics
            // match.
            ApplyStyles(a);
            _labelView._layout(a, c, b);

            a.restoreTransform();
        }
        
        protected override void RenderContent(IRenderSurface a, IRenderState b)
        {
            a.beginTransform();
            // The label is drawn before the symbol, so the symbol paints over any overlap.
            RenderLabel(a, b);

            RenderSymbol(a, b);
            a.restoreTransform();
        }

        private void RenderLabel(IRenderSurface a, IRenderState b)
        {
            a.beginTransform();
            
            ApplyStyles(a);
            
            _labelView._render(a, b);
            
            a.restoreTransform();
        }

        private void RenderSymbol(IRenderSurface a, IRenderState b)
        {
            ILegendSymbol c = Data._getSymbol();
            if(!(c is null))
            {
                a.beginTransform();
                // Styles are cleared so the label's fill and font settings do not carry over to
                // the symbol. Drawing is skipped when the data has no symbol.
                StyleBuilder._clearAllStyle(a);
                
                c.render(a, _symbolRectangle(), b);
            
                a.restoreTransform();
            }
        }

        private void UpdateFilteredOutLabelStyle(IRenderSurface a)
        {
            IStyle2 b;
            string c;
            if(Data._filtered)
            {
                if(_filteredOutLabelStyle is null)
                {
                    _filteredOutLabelStyle = StyleBuilder._buildStyle(null);
                    b = GetLabelStyle();
                    // The dimmed colour is the label's text fill, or the surface's fill if the
                    // label has none, converted at 0.7. It is built only once per style object.
                    c = ColorUtilities._toStringColor(b.textFill != null ? b.textFill : a.textFill, 0.7);
                    if(!(c is null))
                    {
                        _filteredOutLabelStyle.textFill = c;
                    }
                }
            }
        }

        protected void ApplyStyles(IRenderSurface a)
        {
            // Layers are applied in order: base label style, filtered-out style, then hover style
            // last.
            StyleBuilder._applyAllStyle(a, GetLabelStyle());

            StyleBuilder._applyAllStyle(a, _getFilteredOutLabelStyle());

            StyleBuilder._applyAllStyle(a, GetHoverStyle());
        }

        protected virtual ISize MeasureSymbolSize(IRenderSurface a, ISize b)
        {
            double c = 0.7;
            // Uses the symbol's own measurement when the data has a size and the symbol is shown.
            if(Data.Size != null && Data._getSymbol()._showSymbol())
            {
                return Data._getSymbol()._measureSymbolSize(a, (double)Data.Size);
            }
            // Otherwise, the height is half the reference height and the width is the larger of
            // twice that and 0.7. Example: a reference height of 14 gives 14 wide by 7 high. A
            // zero reference height gives a 0.7 square.
            if (b.height > 0)
            {
                c = b.height * 0.5;
                return new RegionSize(MathHelper.larger(2 * c, 0.7), c);
            }
            return new RegionSize(c, c);
        }

    }

}
