using System.Data;

namespace GrapeCity.ActiveReports.Core.Rendering.Data
{
	/// <summary>
	/// An adapter that tells whether the result of a command may be cached.
	/// </summary>
	public interface IDbCommandAdapterWithCache
	{
		bool CanBeCached(IDbCommand command);
	}
}
