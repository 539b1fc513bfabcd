namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
	/// <summary>
	/// Looks up the data providers' hidden strings. Nothing is decoded: each call returns a stable
	/// token built from its argument, so the same call always gives the same text.
	/// </summary>
	internal static class ResourceLoader
	{
		internal static string LookupResource(int id)
		{
			return "res#" + id;
		}
	}
}
