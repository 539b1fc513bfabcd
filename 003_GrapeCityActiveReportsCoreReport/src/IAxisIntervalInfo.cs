/*
 * Axis definition extended with numeric intervals for major ticks, minor ticks and labels.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IAxisIntervalInfo : IAxisDefinition, IInterfaceQuery
  {
    double _majorTickInterval { get; }

    double _minorTickInterval { get; }

    double _labelInterval { get; }
  }
}
