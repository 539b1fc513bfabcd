/*
 * Defines the mirror Cartesian polygonal coordinate system, passing its type name, alignment and
 * the forward-direction view builder to the shared base.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class MirrorCartesianPolygonalView : CoordinateSystemDefinitionBase
    {
        public const string _type = "MirrorCartesianPolygonal";

        public MirrorCartesianPolygonalView(IPlotAreaDefinition viewInfo, HAlign? hAlign, VAlign? vAlign)
            : base(viewInfo, _type, hAlign, vAlign, ForwardDirectionViewBuilder._viewBuilder)
        {
        }
    }
}
