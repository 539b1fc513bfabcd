namespace GrapeCity.Viewer.Common.Model
{
	/// <summary>
	/// A parameter of a report, as the viewer's parameters pane edits it.
	/// </summary>
	public interface IReportParameter
	{
		string Name { get; }

		object Value { get; set; }
	}
}
