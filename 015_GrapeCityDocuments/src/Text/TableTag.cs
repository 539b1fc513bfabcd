namespace GrapeCity.Documents.Text
{
	/// <summary>
	/// Tag of a font file table: its four ASCII letters read as a big-endian number, so that
	/// ordering by value orders the table directory as the font format asks.
	/// </summary>
	internal enum TableTag
	{
		OS_2 = 0x4F532F32,
		cmap = 0x636D6170,
		glyf = 0x676C7966,
		head = 0x68656164,
		hhea = 0x68686561,
		hmtx = 0x686D7478,
		loca = 0x6C6F6361,
		maxp = 0x6D617870,
		name = 0x6E616D65,
		post = 0x706F7374
	}
}
