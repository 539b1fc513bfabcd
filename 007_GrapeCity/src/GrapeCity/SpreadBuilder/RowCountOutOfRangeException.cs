namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Thrown on save when the workbook breaks a limit of its file format.
	/// </summary>
	public class RowCountOutOfRangeException : SpreadBuilderException
	{
		public RowCountOutOfRangeException(string message) : base(message)
		{
		}
	}
}
