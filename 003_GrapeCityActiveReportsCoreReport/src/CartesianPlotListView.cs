/*
 * Draws the owner's Cartesian system either inside a surface group bounded by this view's
 * rectangle, when scrolling is possible, or directly through the owner when it is not.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

  internal class CartesianPlotListView :
    ScrollableCoordinateSystemView<IAxisViewHost>,
    ICartesianRenderable
  {
    #region Public Constructors

    public CartesianPlotListView(IAxisViewHost a) : base(a) { }

    #endregion

    #region Public Methods

    public void _renderCartesianSystem(
      IRenderSurface a, IRenderState b) {
      {
        if (this._canScroll()) {
          var b2 = this._getRectangle();
          IRegion b3 = null;
          var key = TextResources.DecodeText("", 58913);
            b3 = RegionBuilder.defaultRegionBuilder.buildRectangleRegion(
              new System.Nullable<double>(b2.Left),
              new System.Nullable<double>(b2.Top),
              new System.Nullable<double>(b2.width),
              new System.Nullable<double>(b2.height));
            // The callback hands the group's surface c to the owner but keeps the original render
            // state b, so the owner draws inside the group.
            a.drawGroup(key, b3, null, new RenderCallback(c => this.Owner._renderCartesianSystem(c, b))
          );
          // Returning here stops the owner from drawing a second time outside the group.
          return;
        }

        this.Owner._renderCartesianSystem(a, b);
      }
    }
    #endregion

  }
}
