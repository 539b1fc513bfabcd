/*
 * Supplies axis views for cartesian charts. A vertical axis gets an AxisLabelView3 and a
 * horizontal axis gets an AxisLabelLayout. Any other coordinate system or orientation gets no view
 * (null).
 */
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class AxisViewPlugin : IAxisViewBuilder, IInterfaceQuery
  {
    public IAxisView buildAxisView(ICoordinateSystemView coordinateSystem, IAxisDefinition axisDefinition)
    {
      ICartesianCoordinateSystem cartesian = coordinateSystem as ICartesianCoordinateSystem;
      if (cartesian != null)
      {
        if (axisDefinition._orientation == Orientation.Vertical)
          return new AxisLabelView3(cartesian, axisDefinition);
        if (axisDefinition._orientation == Orientation.Horizontal)
          return new AxisLabelLayout<ICoordinateSystemView>(cartesian, axisDefinition);
      }
      // Returning null lets the caller handle an axis that this builder cannot serve.
      return null;
    }

    public IInterfaceQuery queryInterface(string interfaceName) => "interface-axis-view" != interfaceName ? null : this;
  }
}
