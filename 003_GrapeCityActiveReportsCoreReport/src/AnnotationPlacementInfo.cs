/*
 * Wraps an annotation placement option as IAnnotationPlacement. Position and placement are read
 * from the wrapped option on every access rather than copied.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using GrapeCity.ExtensionMethod;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class AnnotationPlacementInfo : IInterfaceQuery, IAnnotationPlacement
  {
    private readonly IAnnotationPlacementOption option;

    public AnnotationPosition position
    {
      get => this.option.position;
    }

    public Placement placement
    {
      get => this.option.placement;
    }

    public AnnotationPlacementInfo(IAnnotationPlacementOption option) => this.option = option;

    /// <summary>
    /// Returns itself only when the requested name matches the one encoded name; any other name
    /// gets null.
    /// </summary>
    public IInterfaceQuery queryInterface(string interfaceName) => !(interfaceName == TextResources.DecodeText("", 63246)) ? null : (IInterfaceQuery) this;
  }
}
