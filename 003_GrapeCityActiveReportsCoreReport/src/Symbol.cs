/*
 * Describes chart marker symbols and the expression plumbing around them. Each symbol holds a
 * style and a settable matrix, renders onto a surface with the render state, and tests whether it
 * contains a point. The shape-specific variants expose their geometry, with two polygon shapes
 * each for X and plus. Expression parsers and evaluators are generic over an IExpressionSyntax
 * type, and evaluation is also given a context, plugin configs and a plugin collection.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ISymbol
    {
        IStyle2 style { get; }
        IMatrix matrix { get; set; }
        void render(IRenderSurface surface, IRenderState state);
        bool contains(IPoint point);
    }
    internal interface IExpressionEvaluator<TExpression, TContext, TResult>
        where TExpression : IExpressionSyntax
        where TContext : IInterfaceQuery
    {
        TResult evaluate(TExpression expression, TContext context, List<IPluginConfig> plugins, PluginCollection pluginCollection);
    }
    internal interface IIdentifierResolver : IInterfaceQuery
    {
        object getIdentifierValue(string identifier);
    }
    internal interface IExpressionParser<TExpression>
        where TExpression : IExpressionSyntax
    {
        TExpression parse(string text);
    }

    interface IPathSymbol : ISymbol
    {
        IPath path { get; }
    }

    interface IDiamondSymbol : ISymbol
    {
        IPolylineShape diamond { get; }
    }

    interface IDotSymbol : ISymbol
    {
        IEllipticalArcShape dot { get; }
    }

    interface ITriangleSymbol : ISymbol
    {
        IPolylineShape triangle { get; }
    }

    interface IXSymbol : ISymbol
    {
        IPolygonShape xLine1 { get; }
        IPolygonShape xLine2 { get; }
    }

    interface IPlusSymbol : ISymbol
    {
        IPolygonShape plusLine1 { get; }
        IPolygonShape plusLine2 { get; }
    }

    interface IImageSymbol : ISymbol
    {
        IImageInfo image { get; }
    }
}
