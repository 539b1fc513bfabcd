using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class IntersectionChecker
    {
        // Marks the labels that overlap: with a hiding mode, a label that meets a label kept before it (in this
        // call or earlier on the same render state), an axis label, or a legend, header or footer text is marked
        // overlapped; the others are kept. With any other mode no label is marked.
        public static void _checkOverlap<T>(IRenderState state, List<T> views, OverlappingLabels overlapping) where T : IOverlappable
        {
            bool hide = overlapping == OverlappingLabels.Auto || overlapping == OverlappingLabels.auto || overlapping == OverlappingLabels.hide || overlapping == OverlappingLabels.hidden;
            if (state._labels == null)
            {
                state._labels = new List<RotatedShape>();
            }
            foreach (var view in views)
            {
                view._setOverlap(false);
                var shape = view._shape() as RotatedShape;
                if (!hide || shape == null)
                {
                    continue;
                }
                if (IntersectsAnyShape(shape, state._labels) || IntersectsAnyShape(shape, state._axisLabels ?? new List<RotatedShape>())
                    || IntersectsAnyRectangle(shape, state._legendsLabels ?? new List<IRectangle>())
                    || IntersectsAnyRectangle(shape, state._headerLabels ?? new List<IRectangle>())
                    || IntersectsAnyRectangle(shape, state._footerLabels ?? new List<IRectangle>()))
                {
                    view._setOverlap(true);
                }
                else
                {
                    state._labels.Add(shape);
                }
            }
        }
    }
}
