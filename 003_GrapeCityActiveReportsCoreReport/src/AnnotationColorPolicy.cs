/*
 * Decides whether an annotation overlay should take its color from the chart palette, judging by
 * the overlay's type and by which style colors it leaves unset.
 */
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AnnotationColorPolicy
    {
        private readonly IAnnotationViewDefinition annotationOverlayView;

        public AnnotationColorPolicy(IAnnotationViewDefinition annotationOverlayView)
        {
            this.annotationOverlayView = annotationOverlayView;
        }

        #region check use single palette color or not
        /// <summary>
        /// Returns true when the palette should supply a color. That is a Shape with no style or no
        /// stroke, or a Label or HTMLLabel whose style lacks fill or stroke. A Label or HTMLLabel
        /// with no style at all, and every other overlay type, returns false, as does a policy
        /// built with a null view.
        /// </summary>
        public bool _shouldApplyColorFromPalette()
        {
            if (annotationOverlayView == null)
            {
                return false;
            }

            IAnnotation2 annotationOverlayOption = annotationOverlayView._getAnnotationOverlayDefinition()._getAnnotationOverlayOption();
            if (annotationOverlayOption.type == "Shape")
            {
                if (annotationOverlayOption.style != null)
                {
                    return annotationOverlayOption.style.stroke == null;
                }

                return true;
            }
            else
            {
                if ((annotationOverlayOption.type == OverlayType.HTMLLabel) ||
                    (annotationOverlayOption.type == OverlayType.Label))
                {
                    if (annotationOverlayOption.style != null)
                    {
                        return annotationOverlayOption.style.fill == null || annotationOverlayOption.style.stroke == null;
                    }
                }
            }

            return false;
        }
        #endregion
    }
}
