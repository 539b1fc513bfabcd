/*
 * Binds the annotation overlay base to path-annotation options without adding any behaviour of its
 * own.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class OverlayDefinition : AnnotationOverlayDefinition<IPathsAnnotationOption>{
public OverlayDefinition(IPlotDefinition2 a,IPathsAnnotationOption b):base(a,b)
{               
}
}
}
