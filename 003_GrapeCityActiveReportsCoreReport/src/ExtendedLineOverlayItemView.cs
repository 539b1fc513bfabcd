namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Line overlay item view which draws an arrow annotation.
    /// </summary>
    internal class ExtendedLineOverlayItemView :
        LineOverlayItemView,
        IStartEndHost,
        ILinkOverlay,
        IOverlayItem,
        IElementView,
        IChartBinding,
        IInterfaceQuery
    {
        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="parent">Annotation parent.</param>
        /// <param name="plotView">Plot view.</param>
        public ExtendedLineOverlayItemView(IAnnotationParent parent, GroupView plotView) : base(parent, plotView)
        {

        }

        /// <summary>
        /// Create the arrow annotation definition.
        /// </summary>
        protected override IAnnotation CreateOverlayDefinition()
        {
            var vertexes = new ArrowAnnotation(default(double? ), default(double? ));
            var annotationOption = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption() as LineOverlayOption2;
            vertexes.width = annotationOption.width;
            vertexes.endOffset = annotationOption.endOffset;
            return vertexes;
        }
    }
}
