/*
 * Implements a text annotation that belongs to a group but has no point view; its id serializes
 * the annText prefix, the owner's id and the owner's current item-view count, so the id depends on
 * how many views exist when ComputeId runs.
 */
using GrapeCity.DataVisualization.Core.Contracts;
using GrapeCity.DataVisualization.Core.Symbol;
using GrapeCity.DataVisualization.Core.View;
using GrapeCity.DataVisualization.Math;
using GrapeCity.DataVisualization.Options.Overlays;
using GrapeCity.DataVisualization.Options.Overlays.Entities;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// 组成员
    /// </summary>
    internal class TextAnnotationView : TextAnnotationBase
    {
        public TextAnnotationView(IAnnotationParent context, GroupView ownerDefinition, IAnnotationGroupHost parent)
            : base(context, ownerDefinition, parent)
        {
        }

        protected override string ComputeId()
        {
            return PolygonHelper.SerializeValue(IdPrefix.annText + this.Owner.GetId() + (this.Owner._getAnnotationOverlayItemViews().Count).ToString());
        }
    }
}
