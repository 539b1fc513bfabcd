/*
 * Holds the options of a chart annotation label: scope, template, format, how overlapping labels
 * are handled, background style and text style. Each option lives in a private field that is
 * reached two ways: through a public property whose setter may normalise the value, and through a
 * pair of _get/_set methods that read and write the field directly. The constructor first fills
 * every field with a default and only then, when a JSON element is given, passes the object to
 * OptionHelper.LoadOptions, so values from JSON replace the defaults. The attribute on each
 * property names the converter attached to that option.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class AnnotationOptionBase : OptionBase, ILabelBase, IChartOption, ILabelProperties
  {
    private string _scope;
    private string _template;
    private IFormat _format;
    private GrapeCity.DataVisualization.Options.OverlappingLabels _overlappingLabels;
    private BackgroundStyle _style;
    private TextStyle _textStyle;
    [ValueConverterAttribute(typeof(StringConverter), new object[]{true})]
    public string scope
    {
      get
      {
        return _scope;
      }

      set
      {
        // Null, empty and one specific resource text all count as unset and are replaced by a
        // single resource default, so this setter never stores a null or empty scope.
        if (value == null || value == "" || value == TextResources.DecodeText(GrapeCity.ActiveReports.Core.SR.a, 60858))
        {
          value = TextResources.DecodeText(GrapeCity.ActiveReports.Core.SR.a, 57667);
        }

        // Assigning the value already held changes nothing.
        if (_scope != value)
        {
          _scope = value;
        }
      }
    }

    [ValueConverterAttribute(typeof(StringConverter), new object[]{true})]
    public string template
    {
      get
      {
        return _template;
      }

      set
      {
        if (_template != value)
        {
          _template = value;
        }
      }
    }

    [ValueConverterAttribute(typeof(TextValueJsonConverter), new object[]{false})]
    public IFormat format
    {
      get
      {
        return _format;
      }

      set
      {
        if ((object) _format != (object) value)
        {
          _format = value;
        }
      }
    }

    [ValueConverterAttribute(typeof(NullableIntJsonConverter), new object[]{true, typeof(GrapeCity.DataVisualization.Options.OverlappingLabels), GrapeCity.DataVisualization.Options.OverlappingLabels.Auto})]
    public GrapeCity.DataVisualization.Options.OverlappingLabels overlappingLabels
    {
      get
      {
        return _overlappingLabels;
      }

      set
      {
        if (_overlappingLabels != value)
        {
          _overlappingLabels = value;
        }
      }
    }

    /// <summary>
    /// The converter for style is configured with the StyleRequired error code.
    /// </summary>
    [ValueConverterAttribute(typeof(ObjectConverter), new object[]{true, "_StyleOption", false, false, GrapeCity.DataVisualization.Chart.ErrorCode.StyleRequired})]
    public BackgroundStyle style
    {
      get
      {
        return _style;
      }

      set
      {
        if ((object) _style != (object) value)
        {
          // A null style is replaced by a new empty StyleOption, so the property cannot return to
          // null through its setter; assigning the same reference does nothing.
          if (value == null)
          {
            value = new StyleOption(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
          }

          _style = value;
        }
      }
    }

    [ValueConverterAttribute(typeof(ObjectConverter), new object[]{false, "_TextStyleOption"})]
    public TextStyle textStyle
    {
      get
      {
        return _textStyle;
      }

      set
      {
        if ((object) _textStyle != (object) value)
        {
          // As with style, a null text style becomes a new empty TextStyleOptions instead of being
          // stored.
          if (value == null)
          {
            value = new TextStyleOptions(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
          }

          _textStyle = value;
        }
      }
    }

    /// <summary>
    /// These accessors skip the setters' normalisation: _setScope(null), _setStyle(null) or
    /// _setTextStyle(null) store null, whereas scope = null, style = null or textStyle = null
    /// substitute a default.
    /// </summary>
    public string _getScope()
    {
      return _scope;
    }

    public void _setScope(string value)
    {
      _scope = value;
    }

    public string _getTemplate()
    {
      return _template;
    }

    public void _setTemplate(string value)
    {
      _template = value;
    }

    public IFormat _getFormat()
    {
      return _format;
    }

    public void _setFormat(IFormat value)
    {
      _format = value;
    }

    public GrapeCity.DataVisualization.Options.OverlappingLabels _getOverlappingLabels()
    {
      return _overlappingLabels;
    }

    public void _setOverlappingLabels(GrapeCity.DataVisualization.Options.OverlappingLabels value)
    {
      _overlappingLabels = value;
    }

    public BackgroundStyle _getStyle()
    {
      return _style;
    }

    public void _setStyle(BackgroundStyle value)
    {
      _style = value;
    }

    public TextStyle _getTextStyle()
    {
      return _textStyle;
    }

    public void _setTextStyle(TextStyle value)
    {
      _textStyle = value;
    }

    /// <summary>
    /// The base receives no element, so JSON is loaded only here, after the defaults below are in
    /// place; strict is passed to both the base and the loader.
    /// </summary>
    public AnnotationOptionBase(System.Nullable<System.Text.Json.JsonElement> element = default, System.Nullable<bool> strict = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), strict)
    {
      _scope = TextResources.DecodeText(GrapeCity.ActiveReports.Core.SR.a, 59803);
      _template = null;
      _format = new TypedValue(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
      // The starting overlapping-label mode is the enum value cast from
      // ChartDataLoader.GetIntValue(0).
      _overlappingLabels = (GrapeCity.DataVisualization.Options.OverlappingLabels) ChartDataLoader.GetIntValue(0);
      _style = new StyleOption(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
      _textStyle = new TextStyleOptions(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
      // Without an element the object keeps exactly these defaults.
      if (element.HasValue)
      {
        OptionHelper.LoadOptions<AnnotationOptionBase>(this, element, strict);
      }
    }
  }
}
