/*
 * Turns aggregate values into label text. Strings pass through unchanged, and numbers are
 * formatted with a given or default pattern after optional division by a named unit. Dates get a
 * given or default pattern, and any other value falls back to toString. The class is its own
 * IFormatter through build and answers two interface names in queryInterface.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  class LabelFormatter : IFormatter, IPathBuilder, IInterfaceQuery
  {
    public IFormatter build()
    {
      return this;
    }
    
    public IInterfaceQuery queryInterface( string  a)
    {
      if (a == TextResources.DecodeText("",59829) || a == TextResources.DecodeText("",58801))
      return this;
      return null;
    }
    
    /// <summary>
    /// a is the pattern and c the scaling unit. A null value, NaN number or NaN date gives an empty
    /// string.
    /// </summary>
    public string format( string  a,  AggregateValue  b,  string  c = null)
    {
      if (b == null)
      return "";
      if (DataValueConverter.IsStringValue(b))
      return DataValueConverter.ToStringValue(b);
      if (DataValueConverter.IsNumberValue(b))
      {
        double d = DataValueConverter.ToDouble(b);

        if (double.IsNaN(d))
        return "";

        // With no pattern, one of two defaults is chosen by whether the value is integral, and
        // this test uses the value before scaling. A given pattern is normalized and trimmed, and
        // is used even if that leaves it empty.
        if (a == null || a == "")
        a = MathHelpers._isInteger(d)? TextResources.DecodeText("",60856) : TextResources.DecodeText("",63464);
        else
        {
          a = TemplateStringHelper._normalize(a);
          a = TemplateStringHelper._trim(a);
        }

        // Scaling runs after the pattern is fixed, so the chosen pattern never depends on the
        // unit.
        d = ScaleValue(d,c);
        return ValueFormatter._format(d,a,true);
      }
      
      if (b.Value is ScriptDate)
      {
        ScriptDate e = (ScriptDate)b;

        if (double.IsNaN(e.valueOf()))
        return "";

        // Unlike the number branch, normalizing here happens before the empty check. A pattern
        // that becomes empty after trimming therefore falls back to the default.
        if (a != null)
        {
          a = TemplateStringHelper._normalize(a);
          a = TemplateStringHelper._trim(a);
        }

        if (a == null || a == "")
        a = defaultFormat(GrapeCity.DataVisualization.Options.DataType.Currency, false);

        return ValueFormatter._format(e,a,false);
      }

      return b.toString();
    }
    
    /// <summary>
    /// For Number, b true selects the first pattern, while false or null selects the second.
    /// Currency has one pattern, and every other type gives null.
    /// </summary>
    public string defaultFormat( GrapeCity.DataVisualization.Options.DataType a,  bool? b = false)
    {
      switch (a)
      {
        case GrapeCity.DataVisualization.Options.DataType.Number :
        return b.HasValue && b.Value ? TextResources.DecodeText("",62091) : TextResources.DecodeText("",58358);
        case GrapeCity.DataVisualization.Options.DataType.Currency :
        return TextResources.DecodeText("",58511);
      }
      return null;
    }
    
    /// <summary>
    /// The unit is compared with fixed names, and on a match the value is divided by the
    /// corresponding ChartDataLoader constant. A null or unrecognized unit returns the value
    /// unchanged.
    /// </summary>
    double ScaleValue( double a,  string b)
    {
      if (b == TextResources.DecodeText("",63547))
      return a / ChartDataLoader.GetDoubleValue(27);
      if (b == TextResources.DecodeText("",63248))
      return a / ChartDataLoader.GetDoubleValue(25);
      if (b == TextResources.DecodeText("",62153))
      return a / ChartDataLoader.GetDoubleValue(76);
      if (b == TextResources.DecodeText("",57437))
      return a / ChartDataLoader.GetDoubleValue(104);
      if (b == TextResources.DecodeText("",58553))
      return a / ChartDataLoader.GetDoubleValue(105);
      if (b == TextResources.DecodeText("",63527))
      return a / ChartDataLoader.GetDoubleValue(83);
      if (b == TextResources.DecodeText("",58636))
      return a / ChartDataLoader.GetDoubleValue(106);
      if (b == TextResources.DecodeText("",62478))
      return a / ChartDataLoader.GetDoubleValue(107);
      if (b == TextResources.DecodeText("",58690))
      return a / ChartDataLoader.GetDoubleValue(108);
      return a;
    }
  }
}
