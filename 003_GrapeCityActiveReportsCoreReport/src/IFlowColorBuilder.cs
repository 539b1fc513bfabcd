/*
 * Point color builder that also makes a gradient color from a source color to a target color.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IFlowColorBuilder : IPointColorBuilder
  {
    IColor _createFlowGradientColor(IColor sourceColor, IColor targetColor);
  }
}
