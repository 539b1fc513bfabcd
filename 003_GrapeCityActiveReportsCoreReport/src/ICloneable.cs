namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ICloneable<T0>
	{
		/// <summary>
		/// Returns a copy of this instance.
		/// </summary>
		T0 clone();
	}
	/// <summary>
	/// A represent the clone interface.
	/// </summary>
	internal interface ICloneFactory<T0>
	{
		/// <summary>
		/// Builds a copy of the source.
		/// </summary>
		T0 _cloneOf(T0 source);
	}
}
