namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  /// <summary>
  /// Names ten targetable properties: background and line settings, the same four again for
  /// symbols, then label and tooltip templates.
  /// </summary>
  internal enum TargetProperty
  {
    BackgroundColor,
    LineColor,
    LineStyle,
    LineWidth,
    SymbolBackgroundColor,
    SymbolLineColor,
    SymbolLineStyle,
    SymbolLineWidth,
    LabelTemplate,
    TooltipTemplate
  }
}
