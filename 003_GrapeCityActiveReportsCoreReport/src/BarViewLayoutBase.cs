/*
 * Identity rectangle layout for bar views. layout returns the given rectangle unchanged, and the
 * interface query recognizes only "StackViewLayout", returning null for any other name.
 */
using GrapeCity.ActiveReports.Core.Drawing;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class BarViewLayoutBase : IRectangleLayouter, IInterfaceQuery
  {
    public virtual IRectangle layout(IRectangle rectangle, bool animated)
    {
      return rectangle;
    }

    public virtual IInterfaceQuery queryInterface(string name)
    {

#pragma warning disable 252
      if (name == "StackViewLayout")
#pragma warning restore 252
      {
        return this;
      }

      return null;
    }
  }
}
