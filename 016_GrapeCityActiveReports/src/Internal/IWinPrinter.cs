namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// A printer of the Windows printing services, which the Windows tools hand out; there is none elsewhere.
	/// </summary>
	public interface IWinPrinter
	{
	}
}
