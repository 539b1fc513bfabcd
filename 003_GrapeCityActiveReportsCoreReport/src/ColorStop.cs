/*
 * Gradient stops pair a color string with a numeric position and are compared by value.
 * ColorStopComparer supplies shared comparers for single stops and for lists of stops.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ColorStop : IColorStop, IValueEquatable<IColorStop>
  {
    public ColorStop(string color, double stop)
    {
      this.color = color;
      this.Stop = stop;
    }

    public string color { get; set; }

    public double Stop { get; set; }

    /// <summary>
    /// Both the color string and Stop must match exactly, so stops at 0.5 and 0.5000001 are
    /// unequal.
    /// </summary>
    public bool equalsWith(IColorStop other)
    {
      if (other == null)
        return ChartDataLoader.GetIntValue(0) != 0;
      if ((object)this == (object)other)
        return ChartDataLoader.GetIntValue(1) != 0;
      if (color == other.color)
        return Stop == other.Stop;
      return ChartDataLoader.GetIntValue(0) != 0;
    }
  }
  internal class ColorStopComparer : EquatableComparer<IColorStop>
  {
    public ColorStopComparer() : base()
    {
    }
    public static readonly ColorStopComparer _colorStopEqualityComparer = new ColorStopComparer();
    /// <summary>
    /// Static initializers run in textual order, so this line must stay below the element comparer
    /// it wraps, or it would receive null.
    /// </summary>
    public static readonly ListEqualityComparer<IColorStop> _colorStopArrayEqualityComparer = new ListEqualityComparer<IColorStop>(_colorStopEqualityComparer);
  }
}
