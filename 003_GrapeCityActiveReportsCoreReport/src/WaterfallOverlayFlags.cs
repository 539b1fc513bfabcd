/*
 * Legend symbol view builder whose defaults turn waterfall connect line processing off and
 * exploded processing on.
 */
using System.Numerics;
using GrapeCity.Common;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class WaterfallOverlayFlags : DefaultLegendSymbolViewBuilder
    {
        public WaterfallOverlayFlags( bool _processWaterfallConnectLine_ = false, bool _processExploded_ = true )
            : base( _processWaterfallConnectLine_, _processExploded_ )
        {
        }
    }
}
