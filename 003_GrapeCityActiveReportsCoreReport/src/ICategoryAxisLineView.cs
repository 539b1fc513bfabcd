/*
 * Category axis view that can measure labels and report its axis line rectangle.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ICategoryAxisLineView : IAxisLabelMeasure, ICategoryAxisView
  {
    IRectangle _getAxisLineRectangle();
  }
}
