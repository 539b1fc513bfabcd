/*
 * A group view for Cartesian series that creates a CartesianSeriesPoints for each series data
 * model. When a coordinate system is attached, it binds its horizontal axis to the X axis from the
 * supplied axis list.
 */
using System.Collections.Generic;

using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class CartesianCoordinateSystemView : CartesianGroupView2<ICartesianPlotView, ICartesianSeriesPoints>, ICoordinateGroupView, ICartesianGroupView, IView, IInterfaceQuery
  {
    public CartesianCoordinateSystemView(ICartesianPlotView plotView, ICartesianGroupDataModel group) : base(plotView, group)
    {
    }

    protected override ICartesianSeriesPoints CreateSeriesView(ICartesianSeriesDataModel series, int index)
    {
      return new CartesianSeriesPoints(this, series);
    }

    public override void _attachCoordinateSystem(List<IAxis2> axes)
    {
      // Looks up the coordinate-system view that the owner's layout view holds for the owner plot
      // definition's coordinate system.
      ICoordinateSystemView coordinateSystemView = Owner._getLayoutView()._coordinateSystemView(Owner._getDefinition().coordinateSystemDefinition);
      // If that view cannot host axis views, nothing is attached and HorizontalAxis is left
      // unchanged.
      if (coordinateSystemView is IAxisViewHost axisViewHost)
      {
        IAxis2 axis = PolygonHelper.FindFirst(axes, x => x.type == AxisType.X);
        if (axis == null)
        {
          // Once a host exists, an X axis is required, so a list without one throws AxisNotFound
          // instead of continuing without an axis.
          throw new ChartTypeException(ErrorCode.AxisNotFound);
        }
        HorizontalAxis = axisViewHost._attachAxisView(axis, _getCartesianPlotView()._getDefinition());
        if (HorizontalAxis != null)
        {
          // The dimension is applied only when the host returned an axis view, and it comes from
          // the group data model's x.
          HorizontalAxis._applyDimension(GroupDataModel._x());
        }
      }
    }
  }
}
