/*
 * Provides a base for box-shaped annotation item views that take their width, height and rotation
 * angle from the owner's overlay option, with per-item style values able to override each one.
 * CreateOverlayDefinition seeds a new Annotation with the option's position and placement.
 * OnAnnotationChanged later copies the current width, height and angle onto that annotation. Size
 * and rotation are therefore re-read on each change, while position and placement are taken only
 * once, at creation.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class AnnotationBoxBase : CoordinateAnnotationItemView, IBoxOverlay, IOverlayItem, IElementView, IChartBinding, IInterfaceQuery
    {
        public AnnotationBoxBase(IAnnotationParent context, GroupView ownerDefinition)
            : base(context, ownerDefinition)
        {
        }
        public double height
        {
            get
            {
                // GetStyleValue looks up a style value under the property's name and falls back to
                // the option's own height; the result is then forced to a number.
                var option = (this.Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption()) as ChartOverlay;

                return ScriptOperators._toNumber(this.GetStyleValue(nameof(option.height), option.height, false));
            }
        }
        public double width
        {
            get
            {
                var option = (this.Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption()) as ChartOverlay;

                return ScriptOperators._toNumber(this.GetStyleValue(nameof(option.width), option.width, false));
            }
        }
        public double? angle
        {
            get
            {
                var option = (this.Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption()) as ChartOverlay;

                // Unlike width and height, angle goes through the null-keeping conversion, so an
                // absent angle reaches the annotation's rotate as null.
                return NullableConversions._toNumberOrNull(this.GetStyleValue(nameof(option.angle), option.angle, false));
            }
        }

        protected override IAnnotation CreateOverlayDefinition()
        {
            return new Annotation()
            {
                position = this.Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().position,
                placement = this.Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().placement
            };
        }

        /// <summary>
        /// Requires option to be an Annotation, as CreateOverlayDefinition makes; any other type
        /// makes each cast yield null and the assignment throw.
        /// </summary>
        protected override void OnAnnotationChanged(IAnnotation option)
        {
            (option as Annotation).width = this.width;
            (option as Annotation).height = this.height;
            (option as Annotation).rotate = angle;
        }
    }
}
