/*
 * Implements a text annotation tied to a cartesian point view and a group host, with its layout
 * and binding inherited from TextAnnotationBase. Its id serializes the ptText prefix, then the
 * point view's id, then the owner's id. Each pairing of point and owner therefore gets its own id.
 */
using GrapeCity.DataVisualization.Core.Contracts;
using GrapeCity.DataVisualization.Core.Symbol;
using GrapeCity.DataVisualization.Core.View;
using GrapeCity.DataVisualization.Options.Overlays;
using GrapeCity.DataVisualization.Options.Overlays.Entities;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PointTextAnnotation : TextAnnotationBase
    {
        protected readonly ICartesianPointView pointSource;
        public PointTextAnnotation(IAnnotationParent context, GroupView ownerDefinition, ICartesianPointView pointView, IAnnotationGroupHost parent)
        : base(context, ownerDefinition, parent)
        {
            this.pointSource = pointView;
        }

        protected override string ComputeId()
        {
            return PolygonHelper.SerializeValue(IdPrefix.ptText + this.pointSource.GetId() + this.Owner.GetId());
        }
    }

}
