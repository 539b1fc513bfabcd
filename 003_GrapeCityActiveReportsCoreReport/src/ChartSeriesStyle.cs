/*
 * Holds the style settings for one chart series, each kept in a private field: fill, stroke,
 * symbol marker, corner radius and pattern. Each public property setter compares the incoming
 * value with the stored one. When the value differs, or for some properties whenever nothing is
 * stored yet, the setter stores it and calls _onPropertyChanged with a text-resource name. The
 * four opacity properties and symbolStrokeWidth first pass the value through a
 * NullableDoubleValidator. The overridden _onPropertyChanged sets the flag that _isChanged
 * reports, then hands on to the base notifier, while the paired _get/_set methods read and write
 * the same fields with none of that.
 */
using GrapeCity.ActiveReports;

#nullable disable
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal partial class ChartSeriesStyle : ChartStyleOptionBase, IMarkerStyle, IChartOption, IMarkerProperties
  {
    /// <summary>
    /// Backing fields for the public properties. The _get/_set methods further down write these
    /// directly, so writes made through them raise no change notification.
    /// </summary>
    private double? _fillOpacity;
    private double? _strokeOpacity;
    private IColorOption _fill;
    private IColorOption _backgroundColor;
    private IColorOption _stroke;
    private IMargins _strokeWidth;
    private string _strokeDasharray;
    private string _symbolShape;
    private double? _symbolOpacity;
    private double? _symbolStrokeOpacity;
    private IColorOption _symbolFill;
    private IColorOption _symbolStroke;
    private double? _symbolStrokeWidth;
    private string _symbolStrokeDasharray;
    private double? _symbolSize;
    private ICornerRadius _borderRadius;
    /// <summary>
    /// Written only by _onPropertyChanged and read by _isChanged; it stays at its default until the
    /// first property notification.
    /// </summary>
    private bool _changed;
    private PatternFill2 _pattern;

    /// <summary>
    /// Builds a style from a null JsonElement?; the explicit cast selects the constructor overload
    /// that takes a JSON option.
    /// </summary>
    public static ChartSeriesStyle _buildEmptyDataPointStyleOption() => new ChartSeriesStyle((System.Text.Json.JsonElement?) null);

    [ValueConverter(typeof (NullableDoubleConverter), new object[] {true})]
    [Validator(typeof (NullableDoubleValidator), new object[] {false, 0, 1, true})]
    public double? fillOpacity
    {
      get => this._fillOpacity;
      set
      {
        // The validator's flags and bounds come from ChartDataLoader lookups built here, not from
        // the Validator attribute above. The validated result, not the raw input, is what gets
        // compared and stored. The same text resource names the property both to the validator and
        // to the change notification.
        double? newValue = new NullableDoubleValidator(ChartDataLoader.GetIntValue(0) != 0, new double?(ChartDataLoader.GetDoubleValue(0)), new double?((double) ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 57993), this);
        // A change means the number or its presence differs, and the non-short-circuit & evaluates
        // both tests. Example: stored null and new 0 give GetValueOrDefault 0 == 0, but HasValue
        // is false versus true, so changed is true.
        bool changed = !(this._fillOpacity.GetValueOrDefault() == newValue.GetValueOrDefault() & this._fillOpacity.HasValue == newValue.HasValue);
        // The change test guards only a field that already holds a value. When the field is unset,
        // the else branch stores and notifies unconditionally, so assigning null to an unset field
        // still raises a notification.
        if (this._fillOpacity.HasValue)
        {
          if (changed)
          {
            this._fillOpacity = newValue;
            this._onPropertyChanged(TextResources.DecodeText("", 57993));
          }
        }
        else
        {
          this._fillOpacity = newValue;
          this._onPropertyChanged(TextResources.DecodeText("", 57993));
        }
      }
    }

    [ValueConverter(typeof (NullableDoubleConverter), new object[] {true})]
    [Validator(typeof (NullableDoubleValidator), new object[] {false, 0, 1, true})]
    public double? strokeOpacity
    {
      get => this._strokeOpacity;
      set
      {
        // Same validation and change handling as fillOpacity, under its own text resource.
        double? newValue = new NullableDoubleValidator(ChartDataLoader.GetIntValue(0) != 0, new double?(ChartDataLoader.GetDoubleValue(0)), new double?((double) ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 57551), this);
        bool changed = !(this._strokeOpacity.GetValueOrDefault() == newValue.GetValueOrDefault() & this._strokeOpacity.HasValue == newValue.HasValue);
        if (this._strokeOpacity.HasValue)
        {
          if (changed)
          {
            this._strokeOpacity = newValue;
            this._onPropertyChanged(TextResources.DecodeText("", 57551));
          }
        }
        else
        {
          this._strokeOpacity = newValue;
          this._onPropertyChanged(TextResources.DecodeText("", 57551));
        }
      }
    }

    [ValueConverter(typeof (ColorOptionConverter), new object[] {true})]
    public IColorOption Fill
    {
      get => this._fill;
      set
      {
        // Reference comparison decides the change. A distinct IColorOption instance with identical
        // content still counts as new and notifies, while reassigning the same instance does
        // nothing.
        if (!object.ReferenceEquals((object) this._fill, (object) value))
        {
          this._fill = value;
          this._onPropertyChanged(TextResources.DecodeText("", 60724));
        }
      }
    }

    [ValueConverter(typeof (ColorOptionConverter), new object[] {true})]
    public IColorOption backgroundColor
    {
      get => this._backgroundColor;
      set
      {
        if (!object.ReferenceEquals((object) this._backgroundColor, (object) value))
        {
          this._backgroundColor = value;
          this._onPropertyChanged(TextResources.DecodeText("", 62219));
        }
      }
    }

    [ValueConverter(typeof (ColorOptionConverter), new object[] {true})]
    public IColorOption stroke
    {
      get => this._stroke;
      set
      {
        if (!object.ReferenceEquals((object) this._stroke, (object) value))
        {
          this._stroke = value;
          this._onPropertyChanged(TextResources.DecodeText("", 61501));
        }
      }
    }

    [ValueConverter(typeof (PaddingConverter2), new object[] {false})]
    public IMargins strokeWidth
    {
      get => this._strokeWidth;
      set
      {
        // IMargins is also compared by reference, so an equal but separate margins object replaces
        // the stored one and notifies.
        if (!object.ReferenceEquals((object) this._strokeWidth, (object) value))
        {
          this._strokeWidth = value;
          this._onPropertyChanged(TextResources.DecodeText("", 59514));
        }
      }
    }

    [ValueConverter(typeof (StringConverter), new object[] {false})]
    public string strokeDasharray
    {
      get => this._strokeDasharray;
      set
      {
        // String != compares contents, so an equal string from another instance is no change. Null
        // and the empty string count as different values.
        if (this._strokeDasharray != value)
        {
          this._strokeDasharray = value;
          this._onPropertyChanged(TextResources.DecodeText("", 62138));
        }
      }
    }

    [ValueConverter(typeof (StringConverter), new object[] {false})]
    public string symbolShape
    {
      get => this._symbolShape;
      set
      {
        if (this._symbolShape != value)
        {
          this._symbolShape = value;
          this._onPropertyChanged(TextResources.DecodeText("", 61920));
        }
      }
    }

    [ValueConverter(typeof (NullableDoubleConverter), new object[] {true})]
    [Validator(typeof (NullableDoubleValidator), new object[] {false, 0, 1, true})]
    public double? symbolOpacity
    {
      get => this._symbolOpacity;
      set
      {
        // Same validator construction and unset-field behaviour as fillOpacity, so null over an
        // unset field still notifies.
        double? newValue = new NullableDoubleValidator(ChartDataLoader.GetIntValue(0) != 0, new double?(ChartDataLoader.GetDoubleValue(0)), new double?((double) ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 60501), this);
        bool changed = !(this._symbolOpacity.GetValueOrDefault() == newValue.GetValueOrDefault() & this._symbolOpacity.HasValue == newValue.HasValue);
        if (this._symbolOpacity.HasValue)
        {
          if (changed)
          {
            this._symbolOpacity = newValue;
            this._onPropertyChanged(TextResources.DecodeText("", 60501));
          }
        }
        else
        {
          this._symbolOpacity = newValue;
          this._onPropertyChanged(TextResources.DecodeText("", 60501));
        }
      }
    }

    [ValueConverter(typeof (NullableDoubleConverter), new object[] {true})]
    [Validator(typeof (NullableDoubleValidator), new object[] {false, 0, 1, true})]
    public double? symbolStrokeOpacity
    {
      get => this._symbolStrokeOpacity;
      set
      {
        double? newValue = new NullableDoubleValidator(ChartDataLoader.GetIntValue(0) != 0, new double?(ChartDataLoader.GetDoubleValue(0)), new double?((double) ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 63077), this);
        // Unlike the three opacity setters above, this one returns early whenever number and
        // presence both match. Assigning null to an unset field therefore raises no notification
        // here.
        if (this._symbolStrokeOpacity.GetValueOrDefault() == newValue.GetValueOrDefault() & this._symbolStrokeOpacity.HasValue == newValue.HasValue)
          return;
        this._symbolStrokeOpacity = newValue;
        this._onPropertyChanged(TextResources.DecodeText("", 63077));
      }
    }

    [ValueConverter(typeof (ColorOptionConverter), new object[] {true})]
    public IColorOption symbolFill
    {
      get => this._symbolFill;
      set
      {
        if (!object.ReferenceEquals((object) this._symbolFill, (object) value))
        {
          this._symbolFill = value;
          this._onPropertyChanged(TextResources.DecodeText("", 57863));
        }
      }
    }

    [ValueConverter(typeof (ColorOptionConverter), new object[] {true})]
    public IColorOption symbolStroke
    {
      get => this._symbolStroke;
      set
      {
        if (!object.ReferenceEquals((object) this._symbolStroke, (object) value))
        {
          this._symbolStroke = value;
          this._onPropertyChanged(TextResources.DecodeText("", 57615));
        }
      }
    }

    [ValueConverter(typeof (NullableDoubleConverter), new object[] {true})]
    [Validator(typeof (NullableDoubleValidator), new object[] {false, 0, null, true})]
    public double? symbolStrokeWidth
    {
      get => this._symbolStrokeWidth;
      set
      {
        // Only the lower bound is supplied, from a ChartDataLoader lookup.
        double? minimum = new double?(ChartDataLoader.GetDoubleValue(0));
        // Created without a value, mirroring the null upper bound in the Validator attribute.
        double? maximum = new double?();
        double? newValue = new NullableDoubleValidator(ChartDataLoader.GetIntValue(0) != 0, minimum, maximum, ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 61276), this);
        // Early return on equal value and presence, as in symbolStrokeOpacity, so unset-to-null is
        // silent.
        if (this._symbolStrokeWidth.GetValueOrDefault() == newValue.GetValueOrDefault() & this._symbolStrokeWidth.HasValue == newValue.HasValue)
          return;
        this._symbolStrokeWidth = newValue;
        this._onPropertyChanged(TextResources.DecodeText("", 61276));
      }
    }

    [ValueConverter(typeof (StringConverter), new object[] {false})]
    public string symbolStrokeDasharray
    {
      get => this._symbolStrokeDasharray;
      set
      {
        if (this._symbolStrokeDasharray != value)
        {
          this._symbolStrokeDasharray = value;
          this._onPropertyChanged(TextResources.DecodeText("", 59796));
        }
      }
    }

    [ValueConverter(typeof (NullableDoubleConverter), new object[] {true})]
    public double? symbolSize
    {
      get => this._symbolSize;
      set
      {
        // symbolSize has no validator, so any double, including negatives, is compared and stored
        // as given. Because NaN never equals itself, assigning NaN over a stored NaN counts as a
        // change and notifies again.
        double? newValue = value;
        bool changed = !(this._symbolSize.GetValueOrDefault() == newValue.GetValueOrDefault() & this._symbolSize.HasValue == newValue.HasValue);
        if (this._symbolSize.HasValue)
        {
          if (changed)
          {
            this._symbolSize = value;
            this._onPropertyChanged(TextResources.DecodeText("", 59412));
          }
        }
        else
        {
          this._symbolSize = value;
          this._onPropertyChanged(TextResources.DecodeText("", 59412));
        }
      }
    }

    [ValueConverter(typeof (BorderRadiusJsonConverter), new object[] {false})]
    public ICornerRadius borderRadius
    {
      get => this._borderRadius;
      set
      {
        // When no radius is stored, any assignment, including null, is stored and notified. Once a
        // radius is held, reference comparison decides, as for the colour properties.
        if (this._borderRadius != null)
        {
          if (!object.ReferenceEquals((object) this._borderRadius, (object) value))
          {
            this._borderRadius = value;
            this._onPropertyChanged(TextResources.DecodeText("", 62325));
          }
        }
        else
        {
          this._borderRadius = value;
          this._onPropertyChanged(TextResources.DecodeText("", 62325));
        }
      }
    }

    [ValueConverter(typeof (ObjectConverter), new object[] {false, "_PatternOption"})]
    public PatternFill2 pattern
    {
      get => this._pattern;
      set
      {
        // Reference comparison, so only a different PatternFill2 instance, or null replacing one,
        // notifies.
        if (!object.ReferenceEquals((object) this._pattern, (object) value))
        {
          this._pattern = value;
          this._onPropertyChanged(TextResources.DecodeText("", 58067));
        }
      }
    }

    /// <summary>
    /// Raw field accessors follow. They read and write without the validator, the change test, the
    /// notification or the _changed flag. A value written through them is therefore never checked
    /// against the validator bounds the properties use.
    /// </summary>
    public double? _getFillOpacity() => this._fillOpacity;

    public void _setFillOpacity(double? a) => this._fillOpacity = a;

    public double? _getStrokeOpacity() => this._strokeOpacity;

    public void _setStrokeOpacity(double? a) => this._strokeOpacity = a;

    public IColorOption _getFill() => this._fill;

    public void _setFill(IColorOption a) => this._fill = a;

    public IColorOption _getBackgroundColor() => this._backgroundColor;

    public void _setBackgroundColor(IColorOption a) => this._backgroundColor = a;

    public IColorOption _getStroke() => this._stroke;

    public void _setStroke(IColorOption a) => this._stroke = a;

    public IMargins _getStrokeWidth() => this._strokeWidth;

    public void _setStrokeWidth(IMargins a) => this._strokeWidth = a;

    public string _getStrokeDasharray() => this._strokeDasharray;

    public void _setStrokeDasharray(string a) => this._strokeDasharray = a;

    public string _getSymbolShape() => this._symbolShape;

    public void _setSymbolShape(string a) => this._symbolShape = a;

    public double? _getSymbolOpacity() => this._symbolOpacity;

    public void _setSymbolOpacity(double? a) => this._symbolOpacity = a;

    public double? _getSymbolStrokeOpacity() => this._symbolStrokeOpacity;

    public void _setSymbolStrokeOpacity(double? a) => this._symbolStrokeOpacity = a;

    public IColorOption _getSymbolFill() => this._symbolFill;

    public void _setSymbolFill(IColorOption a) => this._symbolFill = a;

    public IColorOption _getSymbolStroke() => this._symbolStroke;

    public void _setSymbolStroke(IColorOption a) => this._symbolStroke = a;

    public double? _getSymbolStrokeWidth() => this._symbolStrokeWidth;

    public void _setSymbolStrokeWidth(double? a) => this._symbolStrokeWidth = a;

    public string _getSymbolStrokeDasharray() => this._symbolStrokeDasharray;

    public void _setSymbolStrokeDasharray(string a) => this._symbolStrokeDasharray = a;

    public double? _getSymbolSize() => this._symbolSize;

    public void _setSymbolSize(double? a) => this._symbolSize = a;

    public ICornerRadius _getBorderRadius() => this._borderRadius;

    public void _setBorderRadius(ICornerRadius a) => this._borderRadius = a;

    /// <summary>
    /// Sets the changed flag from a ChartDataLoader lookup before forwarding, so the flag is
    /// already updated when the base notification runs.
    /// </summary>
    public override void _onPropertyChanged(string propName)
    {
      this._changed = ChartDataLoader.GetIntValue(1) != 0;
      base._onPropertyChanged(propName);
    }

    /// <summary>
    /// Reports the flag as last written by _onPropertyChanged; writes through the _set methods do
    /// not affect it.
    /// </summary>
    public bool _isChanged() => this._changed;
  }
}
