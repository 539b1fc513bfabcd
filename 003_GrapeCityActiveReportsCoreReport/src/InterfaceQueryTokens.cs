namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// The keys that queryInterface answers: each is the name of the interface it asks for; the self key asks an
	/// object for itself. (Constants of an interface need a newer runtime than this library's, so they stand here.)
	/// </summary>
	internal static class InterfaceQueryTokens
	{
		public const string QUERY_INTERFACE_SELF = "self";
		public const string ILegendDataPointsPolicy = nameof(Legends.ILegendDataPointsPolicy);
		public const string ISunburstNode = nameof(Legends.ISunburstNode);
		public const string IHierarchyPointLayoutPolicyBuilder = nameof(Legends.IHierarchyPointLayoutPolicyBuilder);
		// Hidden interface names that TrendlineItemViewBase answers: not shipped and not decoded; each constant is a
		// stable token made from its own name.
		public const string m31d3aec5931c61b9a023787c = "IInterfaceQuery.m31d3aec5931c61b9a023787c";
		public const string m25d048904be32e2a5dea5466 = "IPlotAdditionView.m25d048904be32e2a5dea5466";
	}

	/// <summary>
	/// The keys a label token's property is read under (ITokenValueResolver): its label (no key), its value, the
	/// name of its aggregate.
	/// </summary>
	internal static class TokenValueKeys
	{
		public const string TOKEN_KEY_OMITTED = null;
		public const string TOKEN_KEY_VALUE = "value";
		public const string TOKEN_KEY_AGGREGATE = "aggregate";
	}
}
