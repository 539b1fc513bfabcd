namespace GrapeCity.Viewer.Common.Model
{
	/// <summary>
	/// Data type of a report parameter, which decides the editor that the parameters pane shows for it.
	/// </summary>
	public enum ReportParameterType
	{
		String,
		Int,
		Float,
		Bool,
		DateTime
	}
}
