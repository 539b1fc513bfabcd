/*
 * Implements a box annotation with no data point; its id serializes the annImg prefix, the owner's
 * id and the owner's current item-view count, so the id depends on how many views exist at that
 * moment.
 */
using GrapeCity.DataVisualization.Options.Overlays.Entities;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PlainAnnotation : AnnotationBoxBase
    {
        public PlainAnnotation(IAnnotationParent context, GroupView ownerDefinition)
        : base(context, ownerDefinition)
        {
        }

        protected override string ComputeId()
        {
            return PolygonHelper.SerializeValue(IdPrefix.annImg + this.Owner.GetId() + this.Owner._getAnnotationOverlayItemViews().Count.ToString());
        }
    }
}
