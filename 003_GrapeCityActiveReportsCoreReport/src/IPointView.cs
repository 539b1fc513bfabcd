/*
 * Hierarchical point view, also an arc view, that links to its parent, visits point views, clones
 * itself, and is laid out as an arc from a center, outer and inner radius, start angle and sweep.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IPointView : IHierarchyPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IArcView
  {
    IPointView _getParentPointView();

    void _traversePointView<TContext>(IViewVisitor<IPointView, TContext> visitor, TContext context) where TContext : IEventState;

    /// <summary>
    /// Unlike _traversePointView, this traversal puts no IEventState constraint on TContext.
    /// </summary>
    void _deepLastTraversePointView<TContext>(IViewVisitor<IPointView, TContext> visitor, TContext context);

    IPointView _clone();

    void layout(IPoint center, double radius, double innerRadius, double startAngle, double sweep);
  }
}
