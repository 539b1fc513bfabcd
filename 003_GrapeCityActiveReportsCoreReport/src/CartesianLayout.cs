/*
 * Declares one string constant, "Xy", as a layout type name.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

  internal class CartesianLayout {
    #region Public Fields

    public const string _layoutType = "Xy";

    #endregion
  }
}
