/*
 * Creates a waterfall plot view only when the definition is a waterfall plot definition and the
 * data is a cartesian plot data model. Any other combination returns null.
 */
using System.Numerics;
using GrapeCity.Common;
using GrapeCity.DataVisualization;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class WaterfallPlotViewFactory : IPlotViewBuilder
    {
        public IPlotViewBase _buildPlotView( IPlotAreaView _zContext_, IPlotDefinition2 _plotDefinition_, IPlotData _groupView_ )
        {
            if( _plotDefinition_ is IWaterfallPlotDefinition _local150_ )
            {
                if( _groupView_ is ICartesianPlotDataModel _local151_ )
                {
                    return new WaterfallPlotView<IPlotAreaView>( _zContext_, _local150_, _local151_ );
                }
            }
            return null;
        }
    }
}
