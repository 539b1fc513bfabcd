/*
 * Lays out chart data labels one at a time, in list order, by handing each to its own point-label
 * layout with a null rectangle. Subclasses can replace the whole list pass or only the per-label
 * step.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DataLabelListLayout<T> : IDataLabelLayouter
    where T : IPlotViewBase
    {
        protected readonly T layoutHost;
        public DataLabelListLayout(T param)
        {
            this.layoutHost = param;
        }

        /// <summary>
        /// Layout DataLabelView list
        /// </summary>
        public virtual void _layoutDataLabelViewList(IRenderSurface context, List<ILabelView> dataLabelViewArray,
            IRenderState layoutContext)
        {
            foreach (var dataLabelView in dataLabelViewArray)
            {
                LayoutDataLabel(context, dataLabelView, layoutContext);
            }
        }

        /// <summary>
        /// Called once per label by the list pass. The view is cast to IPointLabelView, and no
        /// target rectangle is passed.
        /// </summary>
        protected virtual void LayoutDataLabel(IRenderSurface context, ILabelView dataLabelView,
            IRenderState layoutContext)
        {
            (dataLabelView as IPointLabelView)._layout(context, null, layoutContext);

        }
    }
}
