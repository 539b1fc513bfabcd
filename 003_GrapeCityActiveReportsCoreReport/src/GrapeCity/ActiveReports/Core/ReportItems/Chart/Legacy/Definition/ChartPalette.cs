namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  /// <summary>
  /// Built-in palette names for a legacy chart, listed alphabetically with Custom last; Aspect is
  /// the zero default.
  /// </summary>
  internal enum ChartPalette
  {
    Aspect,
    Blue,
    Blue2,
    BlueGreen,
    BlueWarm,
    Cerulan,
    Cocoa,
    Coral,
    Cyborg,
    Dark,
    Darkly,
    Flatly,
    Grayscale,
    Green,
    GreenYellow,
    HighContrast,
    Light,
    Marquee,
    Median,
    Midnight,
    Modern,
    Office,
    Office2010,
    Orange,
    OrangeRed,
    Organic,
    Paper,
    Red,
    RedOrange,
    RedViolet,
    Slate,
    Slipstream,
    Standard,
    Superhero,
    Violet,
    Violet2,
    Yellow,
    YellowOrange,
    Zen,
    /// <summary>
    /// Custom sits last, so inserting a palette above it changes Custom's numeric value.
    /// </summary>
    Custom
  }
}
