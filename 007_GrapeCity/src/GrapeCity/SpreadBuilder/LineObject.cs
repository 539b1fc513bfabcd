/*
 * Holds a drawn line's anchor cells and offsets, its line options, its color and its start and end
 * arrow heads.
 */
namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// A line drawn on a sheet.
	/// </summary>
	internal class LineObject
	{
		internal struct ArrowHeads
		{
			public bool hasstart, hasend;
			public byte startstyle, endstyle;
			public byte startwidth, endwidth;
			public byte startlength, endlength;
		}

		public ObjectAnchor head;
		public ObjectTail tail;
		public ArrowHeads ah;
		public int biff8lineweight;
		public int biff8linestyle;
		public BiffColor biff8linecolor;
		public ushort colorIndex;
	}
}
