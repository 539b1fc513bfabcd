/*
 * Describes point series as Xs and Ys lists of doubles. The curve, Bézier and typed variants each
 * add origin X and Y lists. Curves also add nested control-point lists, Bézier data adds four
 * lists of anchor points, and typed series add a type string.
 */
using System.Collections.Generic;
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    interface ICurvePath : IPointSeries
    {
        List<double> _originXs { get; }
        List<double> _originYs { get; }
        List<List<double>> _controlPoints { get; }
    }
    interface IPointSeries
    {
        List<double> Xs { get; }
        List<double> Ys { get; }
    }
    interface IBezierCurveData : IPointSeries
    {
        List<double> _originXs { get; }
        List<double> _originYs { get; }
        List<IPoint> RectangleAnchorsA { get; }
        List<IPoint> RectangleAnchorsB { get; }
        List<IPoint> RectangleAnchorsC { get; }
        List<IPoint> RectangleAnchorsD { get; }
    }
    interface ITypedPointSeries : IPointSeries
    {
        List<double> _originXs { get; }
        List<double> _originYs { get; }
        string Type { get; }
    }
}
