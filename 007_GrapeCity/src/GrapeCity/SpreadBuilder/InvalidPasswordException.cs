namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Thrown on save when the workbook breaks a limit of its file format.
	/// </summary>
	public class InvalidPasswordException : SpreadBuilderException
	{
		public InvalidPasswordException(string message) : base(message)
		{
		}
	}
}
