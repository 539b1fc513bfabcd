/*
 * Chart colors are held as plain strings, and equality compares those strings. ChartColor keeps
 * the string it is given, or a decoded fallback text when given null. Three lazily created shared
 * instances give the none, default style and default bar line stroke colors. ColorComparer exposes
 * one shared comparer over IColor.
 */
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ColorComparer : EquatableComparer<IColor>
  {
    public ColorComparer() : base()
    {
    }
    /// <summary>
    /// One shared instance, so callers do not create a comparer for each comparison.
    /// </summary>
    public static readonly ColorComparer _colorEqualityComparer = new ColorComparer();
  }
  internal class ChartColor : ISolidColor, IColor, IValueEquatable<IColor>
  {
    private static IColor none;
    private static IColor defaultStyleColor;
    private static IColor defaultBarLineStroke;

    /// <summary>
    /// A null color is replaced by decoded resource text, so the color property is never null after
    /// construction; an empty string is kept as it is.
    /// </summary>
    public ChartColor(string color)
    {
      ColorType = (ColorType)ChartDataLoader.GetIntValue(3);
      if (color != null)
      {
        this.color = color;
        return;
      }
      this.color = TextResources.DecodeText("", 58502);
    }

    public string color { get; private set; }

    public ColorType ColorType { get; private set; }

    /// <summary>
    /// Synchronized on a static method locks on the type, so two threads cannot both see null and
    /// create separate instances.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public static IColor None()
    {
      if (none == null)
        none = new ChartColor("");
      return none;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public static IColor _defaultStyleColor()
    {
      if (defaultStyleColor == null)
        defaultStyleColor = new ChartColor("#000000");
      return defaultStyleColor;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public static IColor _defaultBarLineStroke()
    {
      if (defaultBarLineStroke == null)
        defaultBarLineStroke = new ChartColor("#333333");
      return defaultBarLineStroke;
    }

    /// <summary>
    /// A ChartColor matches only by exact, case-sensitive string equality, so "#000000" and "#000"
    /// are unequal; an IColor of another class falls through to the same loaded result as null.
    /// </summary>
    public bool equalsWith(IColor other)
    {
      if (other == null)
        return ChartDataLoader.GetIntValue(0) != 0;
      if ((object)this == (object)other)
        return ChartDataLoader.GetIntValue(1) != 0;
      if (other is ChartColor otherColor)
        return color == otherColor.color;
      return ChartDataLoader.GetIntValue(0) != 0;
    }
  }
}
