namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Line overlay item view which uses the basic annotation definition.
    /// </summary>
    internal class BasicLineOverlayItemView :
        LineOverlayItemView
    {
        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="parent">Annotation parent.</param>
        /// <param name="plotView">Plot view.</param>
        public BasicLineOverlayItemView(IAnnotationParent parent, GroupView plotView) : base(parent, plotView)
        {
        }

        /// <summary>
        /// Create the annotation definition.
        /// </summary>
        protected override IAnnotation CreateOverlayDefinition()
        {
            return new AnnotationOverlayBase2();
        }
    }
}
