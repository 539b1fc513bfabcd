namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Line and fill options of a drawing object: line style (255 none), weight, quadrant,
	/// arrow heads, fill and the automatic flags.
	/// </summary>
	internal struct ObjectTail
	{
		public byte lns;
		public byte lnw;
		public byte fls;
		public byte fAutofill;
		public byte fAuto;
		public byte iqu;
		public ushort es;
	}
}
