namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Version of the binary (xls) file format.
	/// </summary>
	internal enum BiffVersion
	{
		V8 = 8
	}
}
