namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Thrown when a sheet is given a name the file formats do not allow, or one its workbook
	/// already has.
	/// </summary>
	public class InvalidDDSheetNameException : SpreadBuilderException
	{
		/// <param name="propertyName">The property that was given the name.</param>
		public InvalidDDSheetNameException(string propertyName) : base(Resources.InvalidSheetName)
		{
			PropertyName = propertyName;
		}

		public string PropertyName { get; }
	}
}
