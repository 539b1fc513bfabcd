/*
 * Hierarchical tree map point view with a parent link, a settable layout rectangle, a computed
 * content rectangle, a header query, scaling by its parent, cloning, and an internal draw taking a
 * surface, state, rectangle and flag.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ITreeMapPointView : IHierarchyPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView
  {
    ITreeMapPointView _getParentPointView();

    IRectangle _getLayoutRectangle();

    void _setLayoutRectangle(IRectangle rectangle);

    bool _showHeader();

    IRectangle _calculateContentRectangle();

    void _scaleByParent();

    ITreeMapPointView _clone();

    void _drawInternal(IRenderSurface surface, IRenderState state, IRectangle rectangle, bool flag);
  }
}
