/*
 * A rankflow node that is both a curve point view and a parallel point view. It measures itself on
 * a render surface for a given size. Its rectangle is read and set through a getter and a setter.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IRankflowNode : ICurvePointView, IParallelPointView
    {
        IMeasureInfo _measure(IRenderSurface surface, ISize size);
        IRectangle _getRectangle();
        void _setRectangle(IRectangle rectangle);
    }
}
