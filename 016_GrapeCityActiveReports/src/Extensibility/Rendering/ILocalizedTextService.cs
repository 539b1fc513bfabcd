namespace GrapeCity.ActiveReports.Extensibility.Rendering
{
	/// <summary>
	/// Gives the text of a resource by its name.
	/// </summary>
	public interface ILocalizedTextService
	{
		string GetLocalizedText(string resourceName);
	}
}
