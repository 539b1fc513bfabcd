namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// File format in which a workbook is saved.
	/// </summary>
	public enum FileFormat
	{
		Xlsx = 0,
		Xls97Plus = 1
	}
}
