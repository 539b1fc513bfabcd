namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// The used range of a sheet, zero based and inclusive.
	/// </summary>
	internal struct DimensionsRecord
	{
		public int rwFirst;
		public int rwLast;
		public int colFirst;
		public int colLast;
	}
}
