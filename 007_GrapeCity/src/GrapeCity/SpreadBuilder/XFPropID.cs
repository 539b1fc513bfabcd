namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Alignment properties of an XF record that are set through Workbook.XFTrans_SetProperty.
	/// </summary>
	internal enum XFPropID
	{
		ALIGNMENT = 0,
		VERTALIGNMENT = 1,
		TEXTROTATION = 2
	}
}
