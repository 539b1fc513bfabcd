namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Names that label templates and token providers share: the item itself, its weight, the prefix of a path into
	/// the data item, and the keys under which a provider answers queryInterface.
	/// </summary>
	internal static class CommonNames
	{
		public const string Name_Text = "$this$";
		public const string Name_Weight = "weight";
		public const string Name_IDataItem = "[DataField].";
		public const string Name_ISVGStringFormatProvider = nameof(Name_ISVGStringFormatProvider);
		public const string Name_ISVGDefaultFormatProvider = nameof(Name_ISVGDefaultFormatProvider);
		public const string Name_ISVGTokenValueProvider = nameof(Name_ISVGTokenValueProvider);
	}
}
