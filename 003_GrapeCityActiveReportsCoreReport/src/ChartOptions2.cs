/*
 * Gathers the top-level settings of a chart: header and footer, palette, plot areas and their
 * layout, legend, selection mode and selection styles, text and background styles, the funnel
 * shape, padding, shapes and plugins. The constructor first gives every field a default, building
 * the palette from PaletteProvider colors. Only then, and only when JSON is supplied, does it hand
 * the object to OptionHelper.LoadOptions. Most object setters swap a null for a fresh default
 * option, but only when the stored value differs. The palette, shapes and plotAreas setters first
 * pass the value through a validator and store what it returns.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

    internal class ChartOptions2 : OptionBase, IChartConfig, IChartOption
    {
        /// <summary>
        /// Starts null. The header setter makes a HeaderOption from null only when a different,
        /// non-null header was stored before.
        /// </summary>
        private IHeader _header;

        private IFooter _footer;

        /// <summary>
        /// Filled by CreateDefaultPalette in the constructor, so it starts with the provider's
        /// colors rather than empty.
        /// </summary>
        private global::System.Collections.Generic.List<PaletteColor> _palette;

        private global::System.Collections.Generic.List<PlotAreaOption> _plotAreas;

        private IPlotAreaLayout _plotAreaLayout;

        /// <summary>
        /// Starts null and has no null substitution in its setter, unlike _style, which shares the
        /// same converter settings.
        /// </summary>
        private BackgroundStyle _dvStyle;

        private ILegend2 _legend;

        private SelectionMode _selectionMode;

        private ISelectionStyleOption _selectedStyle;

        private ISelectionStyleOption _unselectedStyle;

        private TextStyle _selectedTextStyle;

        private TextStyle _unselectedTextStyle;

        private BackgroundStyle _style;

        private TextStyle _textStyle;

        private IFunnelShape _bar;

        /// <summary>
        /// Starts null and the padding setter stores null as given, so no default offsets object is
        /// ever created here.
        /// </summary>
        private PaddingOption3 _padding;

        private global::System.Collections.Generic.List<ChartDataItem> _shapes;

        private global::System.Collections.Generic.List<IPluginConfig> _plugins;

        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_BarOption" })]
        public IFunnelShape bar
        {
            get
            {
                return (IFunnelShape)_bar;
            }

            set
            { 
                // Null becomes a new FunnelOptions only when a different, non-null shape is held;
                // if the field is already null, assigning null leaves it null.
                if (_bar != value)
                {
                    if ((value == null ? 0 : 1) == 0)
                    {
                        value = (new FunnelOptions(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>)));
                    }

                    _bar = (IFunnelShape)value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_HeaderOption" })]
        public IHeader header
        {
            get
            {
                return (IHeader)_header;
            }

            set
            { 
                // The constructor leaves _header null, so assigning null right after construction
                // does nothing: the comparison sees no change and no HeaderOption is made.
                if (_header != value)
                {
                    if ((value == null ? 0 : 1) == 0)
                    {
                        value = (new HeaderOption(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>)));
                    }

                    _header = (IHeader)value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_FooterOption" })]
        public IFooter footer
        {
            get
            {
                return (IFooter)_footer;
            }

            set
            { 
                // Same pattern as header, with TitleOptions as the default. Because footer starts
                // null, it stays null through this setter until a non-null value is assigned.
                if (_footer != value)
                {
                    if ((value == null ? 0 : 1) == 0)
                    {
                        value = (new TitleOptions(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>)));
                    }

                    _footer = (IFooter)value;
                }
            }
        }

        [ValueConverter(typeof(PaletteConverter), new object[] { true })]
        [Validator(typeof(PaletteListValidator), new object[] { false })]
        public global::System.Collections.Generic.List<PaletteColor> palette
        {
            get
            {
                return (global::System.Collections.Generic.List<PaletteColor>)_palette;
            }

            set
            {
                // The validator is rebuilt and run on every assignment, before the change check,
                // and its return value replaces the argument. Its flags come from ChartDataLoader
                // and its label from a resource text.
                value = new PaletteListValidator(ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(1) != 0).validate(value, TextResources.DecodeText("", 63693), this);
                if (_palette != value)
                {
                    _palette = (global::System.Collections.Generic.List<PaletteColor>)value;
                }
            }
        }

        [ValueConverter(typeof(DataItemListConverter), new object[] { true })]
        [Validator(typeof(ShapeNameValidator), new object[] { false })]
        public global::System.Collections.Generic.List<ChartDataItem> shapes
        {
            get
            {
                return (global::System.Collections.Generic.List<ChartDataItem>)_shapes;
            }

            set
            {
                // Shapes are validated the same way with ShapeNameValidator, but a null result is
                // stored as null, since this setter has no fallback list.
                value = new ShapeNameValidator(ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 58177), this);
                if (_shapes != value)
                {
                    _shapes = (global::System.Collections.Generic.List<ChartDataItem>)value;
                }
            }
        }

        [ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_PlotAreaOption" })]
        [Validator(typeof(GridCellListValidator), new object[] { true })]
        public global::System.Collections.Generic.List<PlotAreaOption> plotAreas
        {
            get
            {
                return (global::System.Collections.Generic.List<PlotAreaOption>)_plotAreas;
            }

            set
            {
                // Validation comes first, so a null returned by GridCellListValidator then reaches
                // the null check below.
                value = new GridCellListValidator(ChartDataLoader.GetIntValue(1) != 0).validate(value, TextResources.DecodeText("", 59079), this);
                if (_plotAreas != value)
                {
                    // The constructor sets an empty list, and a null result replaces a held list
                    // with a new empty one. From that start, this setter never leaves plotAreas
                    // null.
                    if ((value == null ? 0 : 1) == 0)
                    {
                        value = (new global::System.Collections.Generic.List<PlotAreaOption>());
                    }

                    _plotAreas = (global::System.Collections.Generic.List<PlotAreaOption>)value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_PlotAreaLayoutOption" })]
        public IPlotAreaLayout plotAreaLayout
        {
            get
            {
                return (IPlotAreaLayout)_plotAreaLayout;
            }

            set
            { 
                // A null layout becomes a new GridSizeOptions, the same type the constructor uses
                // as its default.
                if (_plotAreaLayout != value)
                {
                    if ((value == null ? 0 : 1) == 0)
                    {
                        value = (new GridSizeOptions(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>)));
                    }

                    _plotAreaLayout = (IPlotAreaLayout)value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[] { true, "_StyleOption", false, false, ErrorCode.StyleRequired })]
        public BackgroundStyle dvStyle
        {
            get
            {
                return (BackgroundStyle)_dvStyle;
            }

            set
            { 
                // Null is stored as given, so dvStyle can be null both after construction and
                // after assignment.
                if (_dvStyle != value)
                {
                    _dvStyle = (BackgroundStyle)value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_GlobalLegendOption" })]
        public ILegend2 legend
        {
            get
            {
                return (ILegend2)_legend;
            }

            set
            { 
                // A null legend becomes a new LegendOptions2, matching the constructor default.
                if (_legend != value)
                {
                    if ((value == null ? 0 : 1) == 0)
                    {
                        value = (new LegendOptions2(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>)));
                    }

                    _legend = (ILegend2)value;
                }
            }
        }

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(SelectionMode), SelectionMode.None })]
        public SelectionMode selectionMode
        {
            get
            {
                return (SelectionMode)_selectionMode;
            }

            set
            { 
                if (_selectionMode != value)
                {
                    _selectionMode = (SelectionMode)value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_SelectionStyleOption" })]
        public ISelectionStyleOption selectedStyle
        {
            get
            {
                return (ISelectionStyleOption)_selectedStyle;
            }

            set
            { 
                // A null style becomes a new SelectionStyleModel when a different style is held;
                // unselectedStyle has no such fallback.
                if (_selectedStyle != value)
                {
                    if ((value == null ? 0 : 1) == 0)
                    {
                        value = (new SelectionStyleModel(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>)));
                    }

                    _selectedStyle = (ISelectionStyleOption)value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_SelectionStyleOption" })]
        public ISelectionStyleOption unselectedStyle
        {
            get
            {
                return (ISelectionStyleOption)_unselectedStyle;
            }

            set
            { 
                int isNull;
                if (_unselectedStyle != null)
                {
                    isNull = 0;
                }
                else
                {
                    isNull = 1;
                }

                // Any value is stored over a null field. Otherwise the value is stored only when
                // it differs, and null is kept as null with no default model.
                if (isNull != 0 || _unselectedStyle != value)
                {
                    _unselectedStyle = (ISelectionStyleOption)value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_TextStyleOption" })]
        public TextStyle selectedTextStyle
        {
            get
            {
                return (TextStyle)_selectedTextStyle;
            }

            set
            { 
                // A null value becomes a new TextStyleOptions when a different style is held, as
                // with unselectedTextStyle and textStyle.
                if (_selectedTextStyle != value)
                {
                    if ((value == null ? 0 : 1) == 0)
                    {
                        value = (new TextStyleOptions(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>)));
                    }

                    _selectedTextStyle = (TextStyle)value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_TextStyleOption" })]
        public TextStyle unselectedTextStyle
        {
            get
            {
                return (TextStyle)_unselectedTextStyle;
            }

            set
            { 
                if (_unselectedTextStyle != value)
                {
                    if ((value == null ? 0 : 1) == 0)
                    {
                        value = (new TextStyleOptions(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>)));
                    }

                    _unselectedTextStyle = (TextStyle)value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[] { true, "_StyleOption", false, false, ErrorCode.StyleRequired })]
        public BackgroundStyle style
        {
            get
            {
                return (BackgroundStyle)_style;
            }

            set
            { 
                // A null value becomes a new StyleOption, the constructor's default type. Since
                // the field starts non-null, this setter never turns it into null.
                if (_style != value)
                {
                    if ((value == null ? 0 : 1) == 0)
                    {
                        value = (new StyleOption(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>)));
                    }

                    _style = (BackgroundStyle)value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_TextStyleOption" })]
        public TextStyle textStyle
        {
            get
            {
                return (TextStyle)_textStyle;
            }

            set
            { 
                int isNull;
                if (_textStyle != null)
                {
                    isNull = 0;
                }
                else
                {
                    isNull = 1;
                }

                // When a style is held, an identical value is ignored. When the field is null, the
                // code falls through even for a null value.
                if (isNull == 0)
                {
                    if (_textStyle == value)
                    {
                        return;
                    }
                }

                // Unlike the other text styles, assigning null to a null textStyle still yields a
                // new TextStyleOptions, so this setter never leaves textStyle null.
                if (value == null)
                {
                    value = (new TextStyleOptions(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>)));
                }

                _textStyle = (TextStyle)value;
            }
        }

        [ValueConverter(typeof(BoxSpacingConverter), new object[] { false })]
        public PaddingOption3 padding
        {
            get
            {
                return (PaddingOption3)_padding;
            }

            set
            { 
                if (_padding != value)
                {
                    _padding = (PaddingOption3)value;
                }
            }
        }

        [ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_ConfigPluginOption" })]
        public global::System.Collections.Generic.List<IPluginConfig> plugins
        {
            get
            {
                return (global::System.Collections.Generic.List<IPluginConfig>)_plugins;
            }

            set
            { 
                // Null always produces a fresh empty list, even when the held list is already
                // empty or null, so assigning null discards the old list object.
                if ((value == null ? 0 : 1) == 0)
                {
                    _plugins = (new global::System.Collections.Generic.List<IPluginConfig>());
                }
                else
                {
                    // A non-null list is stored only when it differs from the held one, and no
                    // validator runs on it.
                    if (_plugins != value)
                    {
                        _plugins = (global::System.Collections.Generic.List<IPluginConfig>)value;
                    }
                }
            }
        }

        /// <summary>
        /// The base gets no JSON. Every field gets its default here first, and only then, when json
        /// has a value, does LoadOptions fill the object, so anything it sets lands on top of these
        /// defaults. header, footer, dvStyle and padding start null. Apart from selectionMode,
        /// every other field starts with a new list or option object.
        /// </summary>
        public ChartOptions2(global::System.Nullable<global::System.Text.Json.JsonElement> json = default, global::System.Nullable<bool> strict = default) : base(default(global::System.Nullable<global::System.Text.Json.JsonElement>), strict)
        {
            _header = null;
            _footer = null;
            _palette = this.CreateDefaultPalette();
            _plotAreas = new global::System.Collections.Generic.List<PlotAreaOption>();
            _plotAreaLayout = new GridSizeOptions(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>));
            _dvStyle = null;
            _legend = new LegendOptions2(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>));
            _selectionMode = (SelectionMode)ChartDataLoader.GetIntValue(0);
            _selectedStyle = new SelectionStyleModel(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>));
            _unselectedStyle = new SelectionStyleModel(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>));
            _selectedTextStyle = new TextStyleOptions(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>));
            _unselectedTextStyle = new TextStyleOptions(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>));
            _style = new StyleOption(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>));
            _textStyle = new TextStyleOptions(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>));
            _bar = new FunnelOptions(default(global::System.Nullable<global::System.Text.Json.JsonElement>), default(global::System.Nullable<bool>));
            _padding = null;
            _shapes = new global::System.Collections.Generic.List<ChartDataItem>();
            _plugins = new global::System.Collections.Generic.List<IPluginConfig>();
            int loadFlag;
            if (json.HasValue)
            {
                loadFlag = 0;
            }
            else
            {
                loadFlag = 1;
            }

            // Without json the object keeps exactly the defaults assigned above.
            if (loadFlag == 0)
            {
                OptionHelper.LoadOptions<ChartOptions2>(this, json, strict);
            }
        }

        /// <summary>
        /// Builds the default palette. It fetches the color strings of a palette, named by a
        /// resource text, from PaletteProvider and wraps each one in a PaletteItem, in the order
        /// the provider returned them.
        /// </summary>
        private global::System.Collections.Generic.List<PaletteColor> CreateDefaultPalette()
        {
            PaletteColor item = default;
            System.Nullable<System.Text.Json.JsonElement> itemJson = default;
            // If the provider returns an empty list, the loop never runs and the palette starts
            // empty.
            global::System.Collections.Generic.List<string> colors = PaletteProvider.getPaletteColors(TextResources.DecodeText("", 62802));
            global::System.Collections.Generic.List<PaletteColor> result = (new global::System.Collections.Generic.List<PaletteColor>());
            using (global::System.Collections.Generic.List<string>.Enumerator enumerator = colors.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string color = enumerator.Current;
                    // itemJson is reset on every pass, so each PaletteItem is built without JSON
                    // and its fields are set by hand below.
                    itemJson = default(System.Nullable<System.Text.Json.JsonElement>);
                    item = new PaletteItem(itemJson, default(global::System.Nullable<bool>));
                    item.data = null;
                    item.type = (PaletteItemType)ChartDataLoader.GetIntValue(0);
                    // The provider's CSS string is parsed to a native color and written back as
                    // CSS before it is wrapped. The stored option therefore holds the parser's CSS
                    // form of the color, not the raw string.
                    item.color = ColorOptionFactory._buildCssColorOptionFromCss(ColorParser._buildNativeColorFromCss(color)._toCss());
                    // The array's size comes from one ChartDataLoader value and the item's index
                    // from another. Push is then called with result and this array once for each
                    // color.
                    PaletteColor[] items = new PaletteColor[ChartDataLoader.GetIntValue(1)];
                    items[ChartDataLoader.GetIntValue(0)] = item;
                    ArrayExtensions.Push<PaletteColor>(result, items);
                }
            }

            return (global::System.Collections.Generic.List<PaletteColor>)result;
        }
    }
}
