namespace GrapeCity.ActiveReports.Document
{
	/// <summary>
	/// How a document measures and draws text: through GDI, or the same way on every platform.
	/// </summary>
	public enum CompatibilityModes
	{
		GDI,
		CrossPlatform,
		Topaz
	}

	/// <summary>
	/// Format a document is saved in.
	/// </summary>
	public enum RdfFormat
	{
		Rdf
	}

	/// <summary>
	/// What is saved with a document besides its pages.
	/// </summary>
	public enum SaveOptions
	{
		Keys
	}
}
