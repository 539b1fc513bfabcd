/*
 * Builds a single item view for an annotation overlay on a cartesian plot. The view class is
 * chosen from the owner's annotation type, and the view is bound to a coordinate parsed from the
 * option's point path.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AnnotationOverlayView : AnnotationOverlayGroupView<ICartesianPlotView>
    {
        public AnnotationOverlayView(ICartesianPlotView plotView, IAnnotationDefinition annotationDefinition)
            : base(plotView, annotationDefinition)
        {
        }

        /// <summary>
        /// When the type matches no known kind, the result is null and binding is skipped.
        /// </summary>
        protected virtual IPointBindable CreateItemView(IPoint2D coordinate, GroupView groupView)
        {
            IPointBindable view = this.CreateView(this, groupView);
            if (view != null)
            {
                view._bindCoordinateValue(coordinate);
            }
            return view;
        }

        private IPointBindable CreateView(AnnotationOverlayView owner, GroupView groupView)
        {
            string type = owner.AnnotationType();
            // Each test compares the type with an encoded resource string, and the first match
            // decides the view class.
            if (type == TextResources.DecodeText("", 58687))
            {
                return new PlainAnnotation(owner, groupView);
            }
            if (type == TextResources.DecodeText("", 60182))
            {
                return new AnnotationOverlayDefaultView(owner, groupView);
            }
            if (type == TextResources.DecodeText("", 59170))
            {
                return new ImageAnnotationDefaultView(owner, groupView);
            }
            if (type == TextResources.DecodeText("", 62180))
            {
                return new PathsAnnotationDefaultView(owner, groupView);
            }
            return null;
        }

        public override void _buildOverlayItemViews()
        {
            base._buildOverlayItemViews();
            // Only the first group view is used: the method returns right after pushing its item
            // view. When the point path doesn't parse to a coordinate, it stops without adding any
            // view.
            foreach (GroupView groupView in this._getGroupViews())
            {
                // The coordinate comes from the shared option, not from the group view.
                IPoint2D coordinate = ChartGeometryHelpers._parseCoordinateValue(this.definition._getAnnotationOverlayOption().pointPath);
                if (coordinate == null)
                {
                    break;
                }
                IPointBindable itemView = this.CreateItemView(coordinate, groupView);
                List<IAnnotationView> itemViews = this._getAnnotationOverlayItemViews();
                ArrayExtensions.Push<IAnnotationView>(itemViews, new IAnnotationView[] { itemView });
                return;
            }
        }
    }
}
