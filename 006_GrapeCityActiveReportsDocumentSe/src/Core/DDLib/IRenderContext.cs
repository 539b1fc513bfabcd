namespace GrapeCity.ActiveReports.Core.Document.DDLib.Table
{
	/// <summary>
	/// The surface that a table of the document is drawn on. Nothing calls a member through it, so it names none.
	/// </summary>
	public interface IRenderContext
	{
	}
}
