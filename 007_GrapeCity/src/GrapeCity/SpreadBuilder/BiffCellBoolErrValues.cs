namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Boolean and error values of a cell; the errors carry their codes of the BOOLERR record.
	/// </summary>
	public enum BiffCellBoolErrValues : byte
	{
		Null = 0x00,
		Div0 = 0x07,
		Value = 0x0F,
		Ref = 0x17,
		Name = 0x1D,
		Num = 0x24,
		NA = 0x2A,
		False = 0xFE,
		True = 0xFF
	}
}
