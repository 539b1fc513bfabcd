/*
 * Junction layout view whose shape can be set from image info.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IImageShapeView : IJunctionLayoutView
  {
    void _setImageShape(IImageInfo image);
  }
}
