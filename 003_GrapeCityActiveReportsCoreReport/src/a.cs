/*
 * Holds two chart option models, one for plot configuration and one for data labels. Each keeps
 * private backing fields behind properties whose attributes name a JSON value converter and, for
 * some, a validator. Validated setters first run the validator with an XPath built from the
 * property name and the owning object, then store the result only if it differs from the current
 * value. Several reference-typed setters turn an incoming null into an empty list or a default
 * object, but only when that null differs from the current value. DataLabelOption2 sets its
 * defaults in the constructor and then applies any supplied JSON on top through
 * OptionHelper.LoadOptions.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Options;
#region PlotOption
internal partial class PlotOption : OptionBase, PlotConfigOption, IChartOption, IInterfaceQuery{
 /// <summary>
 /// Backing fields for the properties below. Properties that carry a Validator attribute write
 /// their field only with the value the validator returns.
 /// </summary>
 private AxisMode _axisMode;
 private bool? _symbols;
 private bool _swapAxes;
 private ClippingMode _clippingMode;
 private ShowNulls _showNulls;
 private ShowNulls _showNaNs;
 private LineAspect _lineAspect;
 private List<Dimension> _offset;
 private double? _innerRadius;
 private double _sweep;
 private double _startAngle;
 private List<OverlayRule> _rules;
 private IMarkerStyle? _style;
 private List<ITracker> _trackers;
 private IMarkerStyle? _altStyle;
 private TextStyle? _textStyle;
 private IMarkerStyle? _hoverStyle;
 private List<DataLabelOptions2>? _text;
 private List<TooltipOption>? _tooltip;
 private IAnimation? _loadAnimation;
 private IAnimation? _updateAnimation;
 private IScaledAnimation? _hoverAnimation;
 private List<ConditionOption>? _overlays;
 private IGroupOptions? _textConfig;
 private ISelectionStyleOption? _selectedStyle;
 private ISelectionStyleOption? _unselectedStyle;
 private TextStyle? _selectedTextStyle;
 private TextStyle? _unselectedTextStyle;
 private HAlign? _hAlign;
 private VAlign? _vAlign;
 private List<PaletteColor>? _palette;
 private List<ChartDataItem>? _shapes;
 private List<global::SeriesStyle>? _seriesStyles;
 private IChartOptionsSerializable? _bar;
 private GradientFillDirection? _gradientFillDirection;
 private List<IPluginConfig>? _plugins;
 private IZoomOptions? _zoom;
 private double? _space;

/// <summary>
/// The converter arguments name the enum type and AxisMode.Cartesian. The setter does no conversion
/// itself; it compares with the current value and stores the new one if it differs.
/// </summary>
[ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(AxisMode), AxisMode.Cartesian })]
public AxisMode axisMode {
  get => _axisMode;
  set
  {
    if(_axisMode != value)
    {
      _axisMode = value;
    }
  }
}

/// <summary>
/// Nullable, so null is kept as a separate state from false. Any of the three values is stored as
/// given.
/// </summary>
[ValueConverter(typeof(NullableBoolJsonConverter), new object[] { true })]
public bool? symbols {
  get => _symbols;
  set
  {
    if(_symbols != value)
    {
      _symbols = value;
    }
  }
}

[ValueConverter(typeof(NullableBoolJsonConverter), new object[] { true, false })]
public bool swapAxes {
  get => _swapAxes;
  set
  {
    if(_swapAxes != value)
    {
      _swapAxes = value;
    }
  }
}

[ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(ClippingMode), ClippingMode.None })]
public ClippingMode clippingMode {
  get => _clippingMode;
  set
  {
    if(_clippingMode != value)
    {
      _clippingMode = value;
    }
  }
}

[ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(ShowNulls), ShowNulls.Connected })]
public ShowNulls showNulls {
  get => _showNulls;
  set
  {
    if(_showNulls != value)
    {
      _showNulls = value;
    }
  }
}

[ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(ShowNulls), ShowNulls.Connected })]
public ShowNulls showNaNs {
  get => _showNaNs;
  set
  {
    if(_showNaNs != value)
    {
      _showNaNs = value;
    }
  }
}

[ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(LineAspect), LineAspect.Default })]
public LineAspect lineAspect {
  get => _lineAspect;
  set
  {
    if(_lineAspect != value)
    {
      _lineAspect = value;
    }
  }
}

[ValueConverter(typeof(ValueOptionListConverter), new object[] { false })]
[Validator(typeof(ValueRangeListValidator), new object[] { false })]
public List<Dimension> offset {
  get => _offset;
  set
  {
    // The validator's return value replaces the incoming list before the comparison, so the stored
    // list is whatever ValueRangeListValidator hands back, not necessarily the caller's object.
    // Its false flag matches the attribute's argument.
    value = new ValueRangeListValidator(false).validate(value, PropNames.ConstructXPath(nameof(offset)), this);
    if ( _offset != value )
    {
      _offset = value;
    }
  }
}

[ValueConverter(typeof(NullableDoubleConverter), new object[] { false, null })]
[Validator(typeof(PositiveNumberValidator), new object[] { false })]
public double? innerRadius {
  get => _innerRadius;
  set
  {
    // PositiveNumberValidator is applied the same way. Whatever it returns, including null,
    // becomes the candidate value for the field.
    value = new PositiveNumberValidator(false).validate(value, PropNames.ConstructXPath(nameof(innerRadius)), this);
    if ( _innerRadius != value )
    {
      _innerRadius = value;
    }
  }
}

[ValueConverter(typeof(NullableDoubleConverter), new object[] { false, 360 })]
[Validator(typeof(DoubleValidator), new object[] { false, 0, 360, true })]
public double sweep {
  get => _sweep;
  set
  {
    // The constructor arguments repeat the attribute's bounds 0 and 360 and its true flag, and add
    // one more false argument that the attribute does not list. The validated result is what gets
    // stored.
    value = new DoubleValidator(false, 0, 360, true, false).validate(value, PropNames.ConstructXPath(nameof(sweep)), this);
    if ( _sweep != value )
    {
      _sweep = value;
    }
  }
}

/// <summary>
/// No validator is attached, so any double, including negative or large angles, is stored as given.
/// </summary>
[ValueConverter(typeof(NullableDoubleConverter), new object[] { false, 0 })]
public double startAngle {
  get => _startAngle;
  set
  {
    if(_startAngle != value)
    {
      _startAngle = value;
    }
  }
}

[ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_RuleOption" })]
public List<OverlayRule> rules {
  get => _rules;
  set
  {
    // The check reads the rules getter rather than the field, which yields the same value. A null
    // that replaces an existing list becomes a new empty list. If the field is already null,
    // assigning null fails the check and leaves it null.
    if(rules != value)
    {
      _rules = value;
      if(value == null) _rules = new List<OverlayRule>();
    }
  }
}

[ValueConverter(typeof(ObjectConverter), new object[] { false, "_DataPointStyleOption" })]
public IMarkerStyle? style {
  get => _style;
  set
  {
    if(_style != value)
    {
      // A null that replaces an existing style is swapped for a SeriesStyle built with two null
      // arguments. Assigning null while _style is already null keeps it null, because the
      // inequality check runs first.
      if (value == null) value = new SeriesStyle(null, null);
      _style = value;
    }
  }
}

[ValueConverter(typeof(TrackerListConverter), new object[] { true })]
public List<ITracker> trackers {
  get => _trackers;
  set
  {
    // Unlike rules, a null assigned here is stored as null.
    if(trackers != value)
    {
      _trackers = value;
    }
  }
}

[ValueConverter(typeof(ObjectConverter), new object[] { false, "_DataPointStyleOption", true })]
public IMarkerStyle? altStyle {
  get => _altStyle;
  set
  {
    if(_altStyle != value)
    {
      // Unlike style and hoverStyle, altStyle keeps a null instead of substituting a default
      // SeriesStyle.
      _altStyle = value;
    }
  }
}

[ValueConverter(typeof(ObjectConverter), new object[] { false, "_TextStyleOption" })]
public TextStyle? textStyle {
  get => _textStyle;
  set
  {
    if(_textStyle != value)
    {
      // A null that replaces an existing style becomes a TextStyleOptions built with two null
      // arguments.
      if (value == null) value = new TextStyleOptions(null, null);
      _textStyle = value;
    }
  }
}

[ValueConverter(typeof(ObjectConverter), new object[] { false, "_DataPointStyleOption" })]
public IMarkerStyle? hoverStyle {
  get => _hoverStyle;
  set
  {
    if(_hoverStyle != value)
    {
      // Uses the same null-to-SeriesStyle substitution as style.
      if (value == null) value = new SeriesStyle(null, null);
      _hoverStyle = value;
    }
  }
}

[ValueConverter(typeof(ItemListConverter), new object[] { false })]
[Validator(typeof(DefaultItemListValidator), new object[] { true })]
public List<DataLabelOptions2>? text {
  get => _text;
  set
  {
    // The list is passed through DefaultItemListValidator with a true flag, and its result is what
    // gets compared and stored.
    value = new DefaultItemListValidator(true).validate(value, PropNames.ConstructXPath(nameof(text)), this);
    if ( _text != value )
    {
      _text = value;
    }
  }
}

[ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_PlotConfigTooltipOption" })]
[Validator(typeof(NonEmptyEntryListValidator), new object[] { true })]
public List<TooltipOption>? tooltip {
  get => _tooltip;
  set
  {
    // Validation runs before the null check. If the validator returns null while a list is
    // currently held, the field ends up as a new empty list rather than null.
    value = new NonEmptyEntryListValidator(true).validate(value, PropNames.ConstructXPath(nameof(tooltip)), this);
    if ( _tooltip != value )
    {
      if(value == null) value = new List<TooltipOption>();
      _tooltip = value;
    }
  }
}

[ValueConverter(typeof(AnimationConverter), new object[] { true })]
public IAnimation? loadAnimation {
  get => _loadAnimation;
  set
  {
    if(_loadAnimation != value)
    {
      _loadAnimation = value;
    }
  }
}

[ValueConverter(typeof(ElementJsonConverter), new object[] { true })]
public IAnimation? updateAnimation {
  get => _updateAnimation;
  set
  {
    if(_updateAnimation != value)
    {
      _updateAnimation = value;
    }
  }
}

[ValueConverter(typeof(ObjectFlagJsonConverter), new object[] { true })]
[Validator(typeof(DurationValidator), new object[] { false })]
public IScaledAnimation? hoverAnimation {
  get => _hoverAnimation;
  set
  {
    // DurationValidator is applied before storing. Whatever it returns becomes the candidate
    // value.
    value = new DurationValidator(false).validate(value, PropNames.ConstructXPath(nameof(hoverAnimation)), this);
    if ( _hoverAnimation != value )
    {
      _hoverAnimation = value;
    }
  }
}

[ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_OverlayOption" })]
public List<ConditionOption>? overlays {
  get => _overlays;
  set
  {
    // Same pattern as rules: a null that replaces an existing list becomes a new empty list.
    if(overlays != value)
    {
      _overlays = value;
      if(value == null) _overlays = new List<ConditionOption>();
    }
  }
}

[ValueConverter(typeof(ObjectConverter), new object[] { false, "_TextPlotConfigOption" })]
public IGroupOptions? textConfig {
  get => _textConfig;
  set
  {
    if(_textConfig != value)
    {
      // A null that replaces an existing value becomes a ChartSpacingOptions built with two null
      // arguments.
      if (value == null) value = new ChartSpacingOptions(null, null);
      _textConfig = value;
    }
  }
}

[ValueConverter(typeof(ObjectConverter), new object[] { false, "_SelectionStyleOption" })]
public ISelectionStyleOption? selectedStyle {
  get => _selectedStyle;
  set
  {
    if(_selectedStyle != value)
    {
      // A null that replaces an existing value becomes a SelectionStyleModel built with two null
      // arguments. unselectedStyle below follows the same pattern.
      if (value == null) value = new SelectionStyleModel(null, null);
      _selectedStyle = value;
    }
  }
}

[ValueConverter(typeof(ObjectConverter), new object[] { false, "_SelectionStyleOption" })]
public ISelectionStyleOption? unselectedStyle {
  get => _unselectedStyle;
  set
  {
    if(_unselectedStyle != value)
    {
      if (value == null) value = new SelectionStyleModel(null, null);
      _unselectedStyle = value;
    }
  }
}

[ValueConverter(typeof(ObjectConverter), new object[] { false, "_TextStyleOption" })]
public TextStyle? selectedTextStyle {
  get => _selectedTextStyle;
  set
  {
    if(_selectedTextStyle != value)
    {
      // Same TextStyleOptions substitution as textStyle. unselectedTextStyle follows it too.
      if (value == null) value = new TextStyleOptions(null, null);
      _selectedTextStyle = value;
    }
  }
}

[ValueConverter(typeof(ObjectConverter), new object[] { false, "_TextStyleOption" })]
public TextStyle? unselectedTextStyle {
  get => _unselectedTextStyle;
  set
  {
    if(_unselectedTextStyle != value)
    {
      if (value == null) value = new TextStyleOptions(null, null);
      _unselectedTextStyle = value;
    }
  }
}

/// <summary>
/// The converter gets only the enum type and no default, and the property is nullable, so null
/// stays null. vAlign is handled the same way.
/// </summary>
[ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(HAlign) })]
public HAlign? hAlign {
  get => _hAlign;
  set
  {
    if(_hAlign != value)
    {
      _hAlign = value;
    }
  }
}

[ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(VAlign) })]
public VAlign? vAlign {
  get => _vAlign;
  set
  {
    if(_vAlign != value)
    {
      _vAlign = value;
    }
  }
}

[ValueConverter(typeof(PaletteConverter), new object[] { true })]
[Validator(typeof(PaletteListValidator), new object[] { false, false })]
public List<PaletteColor>? palette {
  get => _palette;
  set
  {
    // PaletteListValidator is constructed with two false flags, as in the attribute. Its result,
    // not the caller's list, is stored.
    value = new PaletteListValidator(false, false).validate(value, PropNames.ConstructXPath(nameof(palette)), this);
    if ( _palette != value )
    {
      _palette = value;
    }
  }
}

[ValueConverter(typeof(DataItemListConverter), new object[] { true })]
[Validator(typeof(ShapeNameValidator), new object[] { false })]
public List<ChartDataItem>? shapes {
  get => _shapes;
  set
  {
    // ShapeNameValidator runs before the comparison, and the list it returns is the one stored.
    value = new ShapeNameValidator(false).validate(value, PropNames.ConstructXPath(nameof(shapes)), this);
    if ( _shapes != value )
    {
      _shapes = value;
    }
  }
}

[ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_SeriesStyleOption" })]
public List<global::SeriesStyle>? seriesStyles {
  get => _seriesStyles;
  set
  {
    if(_seriesStyles != value)
    {
      _seriesStyles = value;
      // A null that replaces an existing list becomes a new empty list, as with rules and
      // overlays.
      if(value == null) _seriesStyles = new List<global::SeriesStyle>();
    }
  }
}

[ValueConverter(typeof(ObjectConverter), new object[] { false, "_PlotBarOption" })]
public IChartOptionsSerializable? bar {
  get => _bar;
  set
  {
    if(_bar != value)
    {
      // A null that replaces an existing value becomes a BarChartOptions built with two null
      // arguments.
      if (value == null) value = new BarChartOptions(null, null);
      _bar = value;
    }
  }
}

[ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GradientFillDirection) })]
public GradientFillDirection? gradientFillDirection {
  get => _gradientFillDirection;
  set
  {
    if(_gradientFillDirection != value)
    {
      _gradientFillDirection = value;
    }
  }
}

[ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_ConfigPluginOption" })]
public List<IPluginConfig>? plugins {
  get => _plugins;
  set
  {
    if(_plugins != value)
    {
      _plugins = value;
      // Same empty-list substitution for a null that replaces an existing list.
      if(value == null) _plugins = new List<IPluginConfig>();
    }
  }
}

[ValueConverter(typeof(ObjectConverter), new object[] { false, "_ZoomConfigOption" })]
public IZoomOptions? zoom {
  get => _zoom;
  set
  {
    if(_zoom != value)
    {
      // No default is substituted here, so zoom can be cleared to null.
      _zoom = value;
    }
  }
}

[ValueConverter(typeof(NullableDoubleConverter), new object[] { false, null })]
public double? space {
  get => _space;
  set
  {
    if(_space != value)
    {
      // No validator is attached, so any double or null is stored.
      _space = value;
    }
  }
}

/// <summary>
/// Returns this object only when the key matches the one string exactly, compared ordinally and
/// case-sensitively, and null for every other key. It is virtual, so derived classes can answer
/// further keys.
/// </summary>
public virtual IInterfaceQuery? queryInterface(string key)
{
  return key switch
  {
    "I.I.class Plotxy" => this,
    _ => null,
  };
}
}
#endregion PlotOption

#region DataLabelOption2
/// <summary>
/// Label options with position, placement, offset, line position, width, angle and connecting-line
/// settings. Each value can be reached through its property or through a matching pair of get and
/// set methods.
/// </summary>
internal class DataLabelOption2 : AnnotationOptionBase, DataLabelOptions2, ILabelBase, IChartOption, ILabelPositionProperties, ILabelProperties{
 private TextPosition? _position;
 private Placement _placement;
 private double _offset;
 private LinePosition _linePosition;
 private double? _maxWidth;
 private double? _angle;
 private BackgroundStyle? _connectingLine;

/// <summary>
/// Nullable with no default in the converter, so null is a valid stored state. The constructor
/// starts it at null.
/// </summary>
[ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(TextPosition) })]
public TextPosition? position {
  get => _position;
  set
  {
    if(_position != value)
    {
      _position = value;
    }
  }
}

[ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(Placement), Placement.Auto })]
public Placement placement {
  get => _placement;
  set
  {
    if(_placement != value)
    {
      _placement = value;
    }
  }
}

[ValueConverter(typeof(NullableDoubleConverter), new object[] { false, 0 })]
public double offset {
  get => _offset;
  set
  {
    if(_offset != value)
    {
      _offset = value;
    }
  }
}

[ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(LinePosition), LinePosition.Auto })]
public LinePosition linePosition {
  get => _linePosition;
  set
  {
    if(_linePosition != value)
    {
      _linePosition = value;
    }
  }
}

/// <summary>
/// The attribute gives a lower bound of 0. The setter's constructor call also passes null and
/// several false flags that the attribute leaves out, and the validated result is what gets stored.
/// </summary>
[ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
[Validator(typeof(NullableDoubleValidator), new object[] { true, 0 })]
public double? maxWidth {
  get => _maxWidth;
  set
  {
    value = new NullableDoubleValidator(true, 0, null, false, false, false, false).validate(value, PropNames.ConstructXPath(nameof(maxWidth)), this);
    if ( _maxWidth != value )
    {
      _maxWidth = value;
    }
  }
}

[ValueConverter(typeof(NullableDoubleConverter2), new object[] { true })]
[Validator(typeof(NullableDoubleAngleValidator), new object[] { false })]
public double? angle {
  get => _angle;
  set
  {
    // NullableDoubleAngleValidator runs before storing, so the field holds its result rather than
    // the raw input.
    value = new NullableDoubleAngleValidator(false).validate(value, PropNames.ConstructXPath(nameof(angle)), this);
    if ( _angle != value )
    {
      _angle = value;
    }
  }
}

/// <summary>
/// The property name differs from its backing field _connectingLine. The accessor pair below uses
/// the field's name.
/// </summary>
[ValueConverter(typeof(StrokeConverter), new object[] { true })]
public BackgroundStyle? connectingLineStyle {
  get => _connectingLine;
  set
  {
    if(_connectingLine != value)
    {
      _connectingLine = value;
    }
  }
}

/// <summary>
/// These get and set pairs read and write the fields directly, bypassing validators and the
/// inequality checks. For example, _setMaxWidth stores its argument without passing through
/// NullableDoubleValidator.
/// </summary>
public TextPosition? _getPosition()
{
  return _position;
}

public void _setPosition(TextPosition? value)
{
  _position = value;
}

public Placement _getPlacement()
{
  return _placement;
}

public void _setPlacement(Placement value)
{
  _placement = value;
}

public double _getOffset()
{
  return _offset;
}

public void _setOffset(double value)
{
  _offset = value;
}

public LinePosition _getLinePosition()
{
  return _linePosition;
}

public void _setLinePosition(LinePosition value)
{
  _linePosition = value;
}

public double? _getMaxWidth()
{
  return _maxWidth;
}

public void _setMaxWidth(double? value)
{
  _maxWidth = value;
}

public double? _getAngle()
{
  return _angle;
}

public void _setAngle(double? value)
{
  _angle = value;
}

public BackgroundStyle? _getConnectingLine()
{
  return _connectingLine;
}

public void _setConnectingLine(BackgroundStyle? value)
{
  _connectingLine = value;
}

/// <summary>
/// The base constructor receives null instead of json, and this constructor loads the JSON itself
/// after the defaults are set. Loaded values therefore override defaults such as Placement.Auto,
/// rather than being overwritten by them.
/// </summary>
public DataLabelOption2(JsonElement? json = null, bool? validate = null) : base(null, validate)
{
  _position = null;
  _placement = Placement.Auto;
  _offset = 0;
  _linePosition = LinePosition.Auto;
  _maxWidth = null;
  _angle = null;
  _connectingLine = null;
  // When json is null, the defaults remain: Auto placement and line position, offset 0, and null
  // position, width, angle and connecting line.
  if (json.HasValue) OptionHelper.LoadOptions(this, json, validate);
}
}
#endregion DataLabelOption2
