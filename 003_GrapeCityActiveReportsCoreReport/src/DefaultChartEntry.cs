/*
 * Holds a scope, a template, a background style and a text style. The constructor sets defaults
 * and then, when given a JSON element, loads values through OptionHelper.LoadOptions. The style
 * and textStyle setters replace null with new StyleOption and TextStyleOptions objects, so neither
 * can be cleared to null.
 */
using GrapeCity.DataVisualization.Chart;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class DefaultChartEntry : OptionBase, TooltipOption, IChartOption
  {
    private string _scope;
    private string _template;
    private BackgroundStyle _style;
    private TextStyle _textStyle;

    [ValueConverter(typeof(StringConverter), true)]
    public string scope
    {
      get
      {
        return _scope;
      }
      set
      {
        // Null, the empty string and one specific resource text are all mapped to a fixed resource
        // text before the comparison. As a result, scope is never null or empty after a set.
        if (value == null || value == "" || value == TextResources.DecodeText("", 61311))
        {
          value = TextResources.DecodeText("", 57418);
        }
        if (_scope != value)
        {
          _scope = value;
        }
      }
    }

    [ValueConverter(typeof(StringConverter), true)]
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

    /// <summary>
    /// The converter attribute carries ErrorCode.StyleRequired. Likewise, the setter never leaves
    /// style null, because null becomes a new StyleOption.
    /// </summary>
    [ValueConverter(typeof(ObjectConverter), true, "_StyleOption", false, false, ErrorCode.StyleRequired)]
    public BackgroundStyle style
    {
      get
      {
        return _style;
      }
      set
      {
        if (_style != value)
        {
          if (value == null)
          {
            value = new StyleOption();
          }
          _style = value;
        }
      }
    }

    [ValueConverter(typeof(ObjectConverter), false, "_TextStyleOption")]
    public TextStyle textStyle
    {
      get
      {
        return _textStyle;
      }
      set
      {
        if (_textStyle != value)
        {
          if (value == null)
          {
            value = new TextStyleOptions();
          }
          _textStyle = value;
        }
      }
    }

    public DefaultChartEntry(JsonElement? json = null, bool? strict = null) : base(null, strict)
    {
      _scope = TextResources.DecodeText("", 57890);
      _template = null;
      _style = new StyleOption();
      _textStyle = new TextStyleOptions();
      if (json.HasValue)
      {
        OptionHelper.LoadOptions<DefaultChartEntry>(this, json, strict);
      }
    }
  }
}
