/*
 * Identity layout for point views. layout returns the given sector shape untouched, and the
 * interface query recognizes only "PointViewLayout", returning null for any other name.
 */
using GrapeCity.ActiveReports.Core.Drawing;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class PointViewLayoutBase : IPointLayouter, IInterfaceQuery
  {
    public virtual ISectorShape layout(ISectorShape shape, bool animated)
    {
      return shape;
    }

    public virtual IInterfaceQuery queryInterface(string name)
    {

#pragma warning disable 252
      if (name == "PointViewLayout")
#pragma warning restore 252
      {
        return this;
      }

      return null;
    }
  }
}
