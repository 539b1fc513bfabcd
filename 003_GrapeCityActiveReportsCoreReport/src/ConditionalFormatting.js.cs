/*
 * Declares contracts for conditional formatting, scrolling, geometric shapes and symbol lookup
 * used by chart views and legends. A builder host turns an OverlayRule plus plugin configurations
 * into an IConditionalFormattingRule, whose _evaluate runs against a view, and a formatting host
 * receives such rules and has a separate after-rules call. A scrollable part ties an owning scroll
 * host to a horizontal and a vertical scrollbar, and each scrollbar reports changes through a
 * ScrollChangedHandler. The arc, sector, polyline, polygon, radial-line and rotated-rect shapes
 * all extend IShape, so they share its ShapeKind, value equality and cloning.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IConditionalFormattingRule
    {
        OverlayRule _option { get; }

        /// <summary>
        /// Takes the view the rule is checked against; the rule's settings stay readable through
        /// _option.
        /// </summary>
        void _evaluate(IView view);
    }

    internal interface IConditionalFormattingRuleBuilderHost : IInterfaceQuery
    {
        IConditionalFormattingRule buildConditionalFormattingRule(OverlayRule rule, System.Collections.Generic.List<IPluginConfig> plugins, PluginCollection pluginCollection);
    }

    internal interface IConditionalFormattingHost : IView, IInterfaceQuery
    {
        /// <summary>
        /// Receives one rule per call, unlike _afterApplyConditionFormattingRules, which takes no
        /// rule.
        /// </summary>
        void _applyConditionFormattingRule(IConditionalFormattingRule rule);

        void _afterApplyConditionFormattingRules();
    }

    /// <summary>
    /// Generic over the view type, so an applier is fixed at compile time to one kind of IView
    /// while also resolving identities through IIdentityResolver.
    /// </summary>
    internal interface IApplicable<T> : IIdentityResolver where T : IView
    {
        void _apply(T view);
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IScrollable : IDisposableView
    {
        IScrollHost _owner { get; }

        IScrollbar _hScrollbar { get; }

        IScrollbar _vScrollbar { get; }

        bool _active();

        void _inactive();
    }

    internal interface IScrollHost : IView, IInterfaceQuery
    {
        /// <summary>
        /// Each call builds a scrollbar for a single Orientation; IScrollable keeps one horizontal
        /// and one vertical scrollbar.
        /// </summary>
        IScrollbar _createScrollbar(GrapeCity.DataVisualization.Chart.Orientation orientation);

        void _scrollTo(double x, double y);

        bool _isHitTested(double x, double y);
    }

    internal interface IScrollbar : IDisposableView
    {
        GrapeCity.DataVisualization.Chart.Orientation _orientation { get; }

        /// <summary>
        /// _value is the only settable number on a scrollbar; _minimum, _maximum and _visibleAmount
        /// are read-only through this interface, so changes to the range come from the
        /// implementation.
        /// </summary>
        double _value { get; set; }

        double _visibleAmount { get; }

        double _minimum { get; }

        double _maximum { get; }

        bool _isActive { get; set; }

        IRectangle _bounds { get; set; }

        ScrollChangedHandler _scrollCallback { get; set; }

        void _refresh();
    }

    /// <summary>
    /// Receives the value before the change and the value after it, in that order.
    /// </summary>
    internal delegate void ScrollChangedHandler(double oldValue, double newValue);
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IBoxShapeDefinition : ISymbol
    {
        IRotatedRectShape Box { get; }
    }

    internal interface IEllipticalArcShape : IShape,
        IInterfaceQuery, IValueEquatable<IShape>, ICloneable<IShape>
    {
        IPoint center { get; }

        double xRadius { get; }

        double yRadius { get; }

        double radius { get; }

        double width { get; }

        double strokeWidth { get; }

        double startAngle { get; }

        double sweepAngle { get; }
    }

    /// <summary>
    /// Unlike the elliptical arc, a sector has a single radius plus an innerRadius, and no width or
    /// strokeWidth.
    /// </summary>
    internal interface ISectorShape : IShape, IInterfaceQuery, IValueEquatable<IShape>, ICloneable<IShape>
    {
        IPoint center { get; }

        double radius { get; }

        double innerRadius { get; }

        double startAngle { get; }

        double sweepAngle { get; }
    }

    internal interface IInterpolator2
    {
        double Lerp(double t);
    }

    internal interface ISegmentsProvider
    {
        System.Collections.Generic.List<System.Collections.Generic.List<double>> _getSegmentXs();

        System.Collections.Generic.List<System.Collections.Generic.List<double>> _getSegmentYs();

        double _getSegmentCount();

        bool _isEmpty();
    }

    internal interface IPathMetrics
    {
        double _segmentLength { get; }

        /// <summary>
        /// _hittest maps a point to a double, and _getShapePoint maps a double position to a point.
        /// </summary>
        double _hittest(IPoint point);

        IPoint _getShapePoint(double position);

        double _pointsLength { get; }
    }

    internal interface IShape : IInterfaceQuery, IValueEquatable<IShape>, ICloneable<IShape>
    {
        string ShapeKind { get; }
    }

    /// <summary>
    /// Hit-testing is a separate IInterfaceQuery capability that IShape does not extend; it checks
    /// a point against the interior and the stroke, and tests overlap with another shape.
    /// </summary>
    internal interface IShapeHitTest : IInterfaceQuery
    {
        bool _contains(IPoint point);

        bool _containsInStroke(IPoint point);

        bool _intersectsWith(IShape shape);
    }

    internal interface IShapePoints : IInterfaceQuery
    {
        System.Collections.Generic.List<IPoint> _getPoints();
    }

    internal interface IPolylineShape : IShape, IInterfaceQuery, IValueEquatable<IShape>, ICloneable<IShape>
    {
        System.Collections.Generic.List<IPoint> points { get; }
    }

    internal interface IPolygonShape : IShape,
        IInterfaceQuery
        , IValueEquatable<IShape>, ICloneable<IShape>
    {
        System.Collections.Generic.List<IPoint> points { get; }

        /// <summary>
        /// Unlike the other shapes, the polygon's width and strokeWidth are nullable, so a polygon
        /// may have neither set.
        /// </summary>
        System.Nullable<double> width { get; }

        System.Nullable<double> strokeWidth { get; }
    }

    internal interface IRadialLineShape : IShape, IInterfaceQuery, IValueEquatable<IShape>, ICloneable<IShape>
    {
        IPoint center { get; }

        double radius { get; }

        System.Collections.Generic.List<double> angles { get; }

        double width { get; }

        double strokeWidth { get; }
    }

    internal interface IRotatedRectShape : IShape,
        IInterfaceQuery
        , IValueEquatable<IShape>, ICloneable<IShape>
    {
        IPoint center { get; }

        ISize Size { get; }

        double angle { get; }
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Definitions can be looked up three ways: by index, passed as a double, by name, or by
    /// AggregateValue.
    /// </summary>
    internal interface ISymbolDefinitionProvider
    {
        System.Collections.Generic.List<ISymbolDefinition> symbolDefinitions { get; }

        System.Collections.Generic.List<ISymbolWithData> symbolWithDataDefinitions { get; }

        ISymbolDefinition getSymbolDefinitionWithIndex(double index);

        ISymbolDefinition getSymbolDefinitionWithName(string name);

        ISymbolDefinition getSymbolDefinitionWithValue(AggregateValue value);
    }

    internal interface ISymbolWithData : ISymbolDefinition
    {
        AggregateValue value { get; }

        ISymbolDefinition symbolDefinition { get; }
    }

    internal interface IDashShapeDefinition : ISymbol
    {
        IPolygonShape Dash { get; }
    }

    internal interface ISymbolDefinitionEnumerator
    {
        void reset();

        ISymbolDefinition Next(bool advance);
    }
}
