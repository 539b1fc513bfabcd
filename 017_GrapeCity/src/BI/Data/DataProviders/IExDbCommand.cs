namespace GrapeCity.BI.Data.DataProviders
{
	/// <summary>
	/// A command that tells whether its results may be cached by the report engine.
	/// </summary>
	public interface IExDbCommand
	{
		/// <summary>
		/// Gets whether the results of this command can be cached.
		/// </summary>
		bool CanBeCached { get; }
	}
}
