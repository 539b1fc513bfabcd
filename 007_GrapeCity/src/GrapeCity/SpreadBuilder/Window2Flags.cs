using System;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Options of a sheet window, as the WINDOW2 record holds them.
	/// </summary>
	[Flags]
	internal enum Window2Flags : ushort
	{
		DisplayFormulas = 0x0001,
		DisplayGrid = 0x0002,
		DisplayRowColHeaders = 0x0004,
		FreezePanes = 0x0008,
		DisplayZeroValues = 0x0010,
		DefaultHeader = 0x0020,
		RightToLeft = 0x0040,
		DisplayOutline = 0x0080,
		FreezePanesNoSplit = 0x0100,
		IsSelected = 0x0200,
		IsPaged = 0x0400,
		IsSelectedInverse = 0xFFFF & ~0x0200,
		IsPagedInverse = 0xFFFF & ~0x0400
	}
}
