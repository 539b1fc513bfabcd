/*
 * Describes chart zooming. A controller owns one zoom view and one set of zoom buttons; _active
 * returns a bool and _inactive returns nothing. The zoom view reports its factor and bounds and
 * offers translation, zooming at a point by a factor, reset and a hit test by coordinates. A
 * factory builds the button set from the controller and the global zoom-button options, builds
 * zoom-in, zoom-out and reset buttons for a zoom view, and creates scrollbars. Controller, buttons
 * and factory are all IDisposableView.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    interface IZoomController : IDisposableView
    {
        IZoomView _zoomView { get; }
        IZoomButtons _zoomButtons { get; }
        bool _active();
        void _inactive();
    }
    interface IZoomView : IView, IInterfaceQuery
    {
        double _zoomFactor { get; }
        IRectangle _zoomBounds { get; }
        void _translate(double offsetX, double offsetY);
        void _zoomAt(double x, double y, double factor);
        void _reset();
        bool _isHitTested(double x, double y);
    }
    interface IZoomButton : IDisposableView
    {
        IColorOption _backgroundColor { get; set; }
        IColorOption _fill { get; set; }
        IColorOption _stroke { get; set; }
        double? _strokeWidth { get; set; }
        string _text { get; set; }
        /// <summary>
        /// _onClick is a ClickHandler, which takes no arguments, so a click passes no position or
        /// event data to the handler.
        /// </summary>
        ClickHandler _onClick { get; set; }
        void _refresh();
    }
    interface IZoomButtons : IDisposableView
    {
        List<IZoomButton> _buttons { get; }
        VAlign _vAlign { get; set; }
        HAlign _hAlign { get; set; }
        Orientation _orientation { get; set; }
        Margin _margin { get; set; }
        double? _space { get; set; }
        bool _isActive { get; set; }
        IRectangle _bounds { get; set; }
        void _refresh();
    }
    interface IZoomButtonFactory : IDisposableView
    {
        /// <summary>
        /// options is the global::IZoomButtons type, which is distinct from the IZoomButtons
        /// declared in this namespace that the method returns.
        /// </summary>
        IZoomButtons _createZoomButtons(IZoomController controller, global::IZoomButtons options);
        IZoomButton _createZoomInButton(IZoomView zoomView, IBackgroundStyle style);
        IZoomButton _createZoomOutButton(IZoomView zoomView, IBackgroundStyle style);
        IZoomButton _createZoomResetButton(IZoomView zoomView, IBackgroundStyle style);
        /// <summary>
        /// A scrollbar is created from an orientation plus a position, a size, a minimum and a
        /// maximum, all given as doubles.
        /// </summary>
        IScrollbar _createScrollbar(Orientation orientation, double position, double size, double minimum, double maximum);
    }
    internal delegate void ClickHandler();
    interface IMotionEvent
    {
        MotionEventAction action { get; }
        double x { get; }
        double y { get; }
        /// <summary>
        /// x and y give the event's coordinates, while contains tests the event against a whole
        /// rectangle.
        /// </summary>
        bool contains(IRectangle rectangle);
    }
    internal delegate void MotionEventHandler(IMotionEvent motionEvent);
}
