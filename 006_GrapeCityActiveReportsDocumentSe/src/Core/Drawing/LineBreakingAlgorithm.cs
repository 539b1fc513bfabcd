namespace GrapeCity.ActiveReports.Core.Document.Drawing.Gc
{
	/// <summary>
	/// The rules by which text is broken into lines. Callers only pass values through (as casts),
	/// so no value is named here.
	/// </summary>
	public enum LineBreakingAlgorithm
	{
	}
}
