/*
 * View of one parallel point, taking hover, selection, legend styling and animation roles, and
 * returning its location, series view, category value and dimension value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IParallelPointView : IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding
  {
    IPoint _getLocation();

    IParallelSeriesView _getParallelSeriesView();

    ICategoryValue _getCategoryValue();

    IDimensionValue _getValue();
  }
}
