/*
 * Declares layout and adornment contracts for a coordinate system. A builder turns a
 * coordinate-system view plus plugin config into a layout policy. That policy lays the view out
 * inside a rectangle on a render surface and returns both a logical and an actual plot rectangle.
 * Adorner renderers are built by name and draw at a list of points.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    interface ICoordinateSystemLayoutPolicyBuilder : IInterfaceQuery
    {
        ICoordinateSystemLayoutPolicy _buildCoordinateSystemViewLayoutPolicy(ICoordinateSystemView coordinateSystemView, IPluginConfig config);
    }
    interface ICoordinateSystemLayoutPolicy
    {
        IPlotRects _layoutCoordinateSystem(IRenderSurface surface, IRectangle rectangle, IRenderState state, ICoordinateSystemView coordinateSystemView);
    }
    interface IAdornerRendererBuilder : IInterfaceQuery
    {
        IAdornerRenderer buildAdornerRender(string name);
    }
    interface IAdornerRenderer
    {
        void render(IRenderSurface surface, List<IPoint> locations);
    }
    internal delegate void PositionedVisitor<TItem, TContext>(TItem item, double position, TContext context);
    interface IPosition
    {
        /// <summary>
        /// Each coordinate is nullable, so a position may give only x, only y, or neither.
        /// </summary>
        double? _getX();
        double? _getY();
    }
    interface IMeasurable
    {
        IMeasureInfo _measure(IRenderSurface surface, ISize availableSize);
    }
    interface IMeasureInfo
    {
        ISize Size { get; }
    }
    interface IRectangleView : IView, IInterfaceQuery
    {
        IRectangle _getRectangle();
        void _setRectangle(IRectangle rectangle);
    }
    interface IPlotRects
    {
        IRectangle _plotLogicRect { get; }
        IRectangle _plotRect { get; }
    }
}
