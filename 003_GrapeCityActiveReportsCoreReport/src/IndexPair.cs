/*
 * Mutable value pair of two integer indexes, First and Second; its default is 0 and 0.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal struct IndexPair
  {
    public int First;
    public int Second;
  }
}
