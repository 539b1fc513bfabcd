/*
 * Represents a chart color option with a single color string and a type that is always the enum
 * value cast from ChartDataLoader.GetIntValue(3). Each assignment to color passes through a
 * ColorValidator and stores what it returns; the constructor starts color as null and loads from
 * JSON only when an element is supplied.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ChartColorStyle : OptionBase, IColorValue, IColorOption, IChartOption
  {
    private string _color;
    public GrapeCity.DataVisualization.Options.ColorOptionType type
    {
      get
      {
        return (GrapeCity.DataVisualization.Options.ColorOptionType) ChartDataLoader.GetIntValue(3);
      }

      // Assignments to type are ignored.
      set
      {
      }
    }

    [ValueConverterAttribute(typeof(StringConverter), new object[]{true})]
    [ValidatorAttribute(typeof(ColorValidator), new object[]{true, false})]
    public string color
    {
      get
      {
        return _color;
      }

      set
      {
        // The validator is rebuilt on each assignment from ChartDataLoader.GetIntValue results.
        value = new ColorValidator(ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText(GrapeCity.ActiveReports.Core.SR.a, 63283), this);
        // Comparing with the color getter is the same as comparing with _color.
        if (color != value)
        {
          _color = value;
        }
      }
    }

    public ChartColorStyle(System.Nullable<System.Text.Json.JsonElement> element = default, System.Nullable<bool> strictMode = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), strictMode)
    {
      _color = null;
      if (element.HasValue)
      {
        OptionHelper.LoadOptions<ChartColorStyle>(this, element, strictMode);
      }
    }
  }
}
