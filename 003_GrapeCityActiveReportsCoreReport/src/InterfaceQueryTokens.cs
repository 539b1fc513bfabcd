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
