using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class CartesianPointViewBase<TSeriesView, TPointModel>
    {
        /// <summary>
        /// A point view of a series: its data point, its index in the series, and the builder of its style.
        /// Its adorner handles stand at the corners of its rectangle.
        /// </summary>
        protected CartesianPointViewBase(TSeriesView seriesView, TPointModel pointModel, int index, IPointStyleBuilder styleBuilder)
            : base(seriesView, pointModel, styleBuilder)
        {
            this.pointIndex = index;
            this.adornerLocator = DefaultAdornerBuilder._getDefaultBuilderCallback();
            this.overlayItemViews = new List<IOverlayView2>();
        }

        // A point view draws no symbol unless its class has one (the symbol point views answer these themselves).
        public virtual string _getDefaultShape() => null;

        public virtual ISymbolDefinition _symbolDefinition() => null;

        public virtual ISymbol _symbol() => null;
    }
}
