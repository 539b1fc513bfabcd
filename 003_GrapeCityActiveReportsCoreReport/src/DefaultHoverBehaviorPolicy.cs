/*
 * Supplies the fallback visual-order policy: views are ordered by VisualViewOrderComparer and
 * reordering is switched on. Both properties are set only in the constructor, and the single
 * _defaultPolicy instance is what HoverBehaviorPolicyRegistry returns when no builder produces a
 * policy.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DefaultHoverBehaviorPolicy: GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IVisualOrderPolicy
	{
		public GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IOrderComparer<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IView> _visualViewOrderComparer { get; private set; }
		public bool _changeVisualViewOrder { get; private set; }
		public DefaultHoverBehaviorPolicy()
		{
			_visualViewOrderComparer = new GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.VisualViewOrderComparer( );
			_changeVisualViewOrder = true;
		}
		public static readonly GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DefaultHoverBehaviorPolicy _defaultPolicy = new GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DefaultHoverBehaviorPolicy( );
	} // DefaultHoverBehaviorPolicy
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
