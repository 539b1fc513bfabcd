/*
 * A base for text annotations bound to one cartesian point. Construction builds the annotation
 * through the subclass, applies the group's offset and binds to the point's attachment manager as
 * a "Textbox". A text of "hover-effect" skips the base filtering and annotation checks.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class TextAnnotationViewBase : AnnotationBase
    {
        protected readonly ICartesianPointView boundPointView;
        public TextAnnotationViewBase(IAnnotationViewDefinition textAnnotation, ICartesianPointView pointView) : base(textAnnotation)
        {
            // Stored first because ComputeId reads it.
            boundPointView = pointView;
            // CreateAnnotation is a virtual call made from this constructor, so a subclass's
            // version runs before that subclass's own constructor body.
            _updateAnnotation(CreateAnnotation());
            var layout = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().offset;
            var layoutValue = ChartGeometryHelpers._parseCoordinateValue(layout);
            // An offset that fails to parse leaves the annotation's offsets untouched.
            if (layoutValue != null)
            {
                Annotation.xOffset = layoutValue.X;
                Annotation.yOffset = layoutValue.Y;
            }

            this._bindPointView(pointView);
        }
        protected override string ComputeId()
        {
            // Joins the point id and owner id with no separator; point "p1" and owner "g1" give
            // "orgId-p1g1" before serialization.
            return PolygonHelper.SerializeValue("orgId-" + boundPointView.GetId() + Owner.GetId());
        }
        public IAnnotationViewDefinition _textAnnotationOverlayView() { return Owner; }
        public void _bindPointView(ICartesianPointView pointView)
        {
            if (pointView != null)
            {
                var agentManager = pointView._getAttachmentAgentManager();
                // PlotView is set to the point only when binding succeeds.
                if (_bindAttachmentManager(agentManager, "Textbox"))
                {
                    PlotView = pointView;
                }
            }
        }

        protected override bool IsFilteredOut()
        {
            return (Text != "hover-effect") ? base.IsFilteredOut() : false;
        }
        protected override bool HasAnnotation()
        {
            return (Text != "hover-effect") ? base.HasAnnotation() : false;
        }

        protected abstract IAnnotation CreateAnnotation();
    }
}
