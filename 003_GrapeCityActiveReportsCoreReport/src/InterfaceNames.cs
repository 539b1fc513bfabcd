/*
 * String keys for interface queries. Each value is an I-prefixed name that differs from the name
 * of its constant, and most of those constant names start with an underscore.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// The names plugins answer in queryInterface.
	/// </summary>
	internal static class InterfaceNames
	{
		public const string _valueScalePolicy = "IValueScalePolicy";

		public const string _scalePolicy = "IScalePolicy";

		public const string _cartesianPlotLayoutPolicyBuilder = "ICartesianPlotLayoutPolicyBuilder";

		public const string _plotLayoutPolicyBuilder = "IPlotLayoutPolicyBuilder";

		public const string IPlotColorPolicyPlugin = "IPlotColorPolicyPlugin";
	}
}
