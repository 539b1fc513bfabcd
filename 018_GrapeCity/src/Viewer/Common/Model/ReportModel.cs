namespace GrapeCity.Viewer.Common.Model
{
	/// <summary>
	/// The report a viewer holds; one that takes parameters implements <see cref="IParameterizedReport"/>.
	/// </summary>
	public class ReportModel : ActiveModel
	{
		/// <summary>
		/// The report of a viewer that holds none.
		/// </summary>
		public static readonly ReportModel NullInstance = new ReportModel();

		/// <summary>
		/// Whether the user is asked for any of the report's parameters.
		/// </summary>
		public bool HasParameters => this is IParameterizedReport report && report.Parameters.Count > 0;

		/// <summary>
		/// Tells listeners that the report's parameters were set up anew.
		/// </summary>
		protected void OnParametersUpdate() => RaisePropertyChanged(() => HasParameters);
	}
}
