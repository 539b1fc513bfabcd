namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Thrown when a workbook without sheets is saved.
	/// </summary>
	public class NoDDSheetsException : SpreadBuilderException
	{
		public NoDDSheetsException() : base(Resources.NoSheets)
		{
		}
	}
}
