/*
 * Gives pie-sector points a data label view: a label is built around the point's data label only
 * when it exists, and is otherwise skipped.
 */
#nullable enable

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DataLabelPointView : PieSectorPoint
    { 
        
        public DataLabelPointView(ICartesianSeriesView view, ICartesianPointDataModel template, int index, IPointStyleBuilder styleBuilder) :base(view,template,index,styleBuilder)
        { 
        }
        /// <summary>
        /// Returns null when the point has no data label, so callers must treat a missing label
        /// view as "nothing to draw".
        /// </summary>
        public override ILabelView? _createDataLabelView(DataLabelOptions2 view )
        {
            var dataLabel = _dataLabel();
            if (dataLabel != null)
                return new ArcScaleItem(this, dataLabel, view);
            return null;
        }         
    }
}
