/*
 * Coordinate-system definition tagged "TextCategories" that passes the plot area, the optional
 * alignments and TextCategoryViewBuilder._viewBuilder to its base; ChartPlugin creates it.
 */
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class TextCategoryDefinition : CoordinateSystemDefinitionBase
  {
    public const string _type = "TextCategories";
    public TextCategoryDefinition(IPlotAreaDefinition plotArea, HAlign? horizontalAlign, VAlign? verticalAlign) : base(plotArea, "TextCategories", horizontalAlign, verticalAlign, TextCategoryViewBuilder._viewBuilder)
    {
    }
  }
}
