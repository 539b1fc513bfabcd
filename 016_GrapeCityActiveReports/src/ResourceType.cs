namespace GrapeCity.ActiveReports
{
	/// <summary>
	/// The kinds of resources a report asks for.
	/// </summary>
	public enum ResourceType
	{
		Data,
		Document,
		Image
	}
}
