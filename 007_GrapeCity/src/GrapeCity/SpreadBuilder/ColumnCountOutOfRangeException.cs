namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Thrown on save when the workbook breaks a limit of its file format.
	/// </summary>
	public class ColumnCountOutOfRangeException : SpreadBuilderException
	{
		public ColumnCountOutOfRangeException(string message) : base(message)
		{
		}
	}
}
