/*
 * Implements a box annotation tied to a cartesian point view; its id serializes the ptImg prefix,
 * the point view's id and the owner's id, giving one id for each pairing of point and owner.
 */
using GrapeCity.DataVisualization.Options.Overlays.Entities;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PointBoundAnnotation : AnnotationBoxBase
    {
        protected readonly ICartesianPointView pointSource;
        public PointBoundAnnotation(IAnnotationParent context, GroupView ownerDefinition, ICartesianPointView pointView)
        : base(context, ownerDefinition)
        {
            this.pointSource = pointView;
        }
        protected override string ComputeId()
        {
            return PolygonHelper.SerializeValue(IdPrefix.ptImg + this.pointSource.GetId() + this.Owner.GetId());
        }
    }
}
