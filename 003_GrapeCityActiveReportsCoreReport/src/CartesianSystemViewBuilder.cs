/*
 * Creates a new CartesianSystemView for a given plot view and coordinate system definition,
 * reached through one shared static instance that holds no state.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

  internal class CartesianSystemViewBuilder : ICoordinateSystemViewBuilder {
    #region Public Properties and Indexers

    public static readonly CartesianSystemViewBuilder _viewBuilder = new CartesianSystemViewBuilder();

    #endregion

    #region Public Methods

    public ICoordinateSystemView _buildCoordinateSystemView(
      IPlotView a, ICoordinateSystemDefinition b) {
      return new CartesianSystemView(a, b);
    }

    #endregion

  }
}
