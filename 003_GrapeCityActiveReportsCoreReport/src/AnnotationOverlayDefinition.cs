/*
 * Decides how an annotation option is drawn on a plot, and gives each annotation a legend. The
 * constructor reads the option's display setting, falling back to OverlayDisplay.Always when it is
 * unset. It also creates one LegendDefinition for the plot, which _legendOverlayDefinition
 * exposes. _buildOverlayView picks a view class from how the option's pointPath parses and from
 * the kind of plot view. Subclasses can replace the legend item builder.
 */
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal abstract class AnnotationOverlayDefinition<TOption>: OverlayDefinitionBase<TOption>, IAnnotationDefinition, IOverlayDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost, ILegendOverlayHost where TOption : IAnnotation2
	{
		/// <summary>
		/// Backing field for _legendOverlayDefinition; it is set once in the constructor through
		/// the private setter.
		/// </summary>
		private ILegendDescriptor legendOverlayDefinition;
		public AnnotationOverlayDefinition(IPlotDefinition2 plot, TOption option) : base(plot, option, EnumHelpers._toNonNullEnum(option.display, GrapeCity.DataVisualization.Options.OverlayDisplay.Always)) { this._legendOverlayDefinition = new LegendDefinition(plot); } 
		public IAnnotation2 _getAnnotationOverlayOption()
		{
			// overlayOption has type TOption, which is constrained to IAnnotation2, so this cast
			// only widens the type.
			return (IAnnotation2)overlayOption;
		}
		public override IOverlayViewBase _buildOverlayView(IPlotViewBase view)
		{
			string pointPath;
			TOption option = overlayOption;
			pointPath = option.pointPath;
			// An absent or empty point path means the annotation has nothing to attach to, so no
			// view is built.
			if(pointPath != null && pointPath != "")
			{
				// Parsing as an expression is tried first. A path that both builders accept
				// therefore always gets the expression-based view.
				if(ExpressionSourceBuilder._defaultBuilder._build(pointPath) != null)
				{
					// Text-group views are excluded, and the view must be cartesian, because both
					// view classes take an ICartesianPlotView.
					if(!(view is ITextGroupView) && view is ICartesianPlotView)
					{
						return new AnnotationOverlayView(view as ICartesianPlotView, this);
					}
				}
				else if(FilterParser._defaultBuilder._build(pointPath) != null)
				{
					if(!(view is ITextGroupView) && view is ICartesianPlotView)
					{
						return new PointAnnotationOverlayView(view as ICartesianPlotView, this);
					}
				}
			}
			// Also reached when the path parses but the view kind does not match, or when neither
			// builder accepts the path.
			return null;
		}
		public virtual ILegendItemBuilder _getLegendItemsBuilder()
		{
			return new AnnotationLegendProvider();
		}
		public ILegendDescriptor _legendOverlayDefinition { get {
			return legendOverlayDefinition; } private set {
			legendOverlayDefinition = value; } }
	}
}
