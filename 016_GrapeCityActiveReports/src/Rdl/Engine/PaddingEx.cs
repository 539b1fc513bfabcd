/*
 * An immutable value holding four integer side paddings; equality compares all four sides, and
 * Empty has every side zero.
 */
namespace GrapeCity.ActiveReports.Rdl.Engine
{
	/// <summary>
	/// The padding of a control's four sides.
	/// </summary>
	public struct PaddingEx
	{
		public static readonly PaddingEx Empty = new PaddingEx(0, 0, 0, 0);

		public PaddingEx(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public int Left { get; }
		public int Top { get; }
		public int Right { get; }
		public int Bottom { get; }

		public static bool operator ==(PaddingEx a, PaddingEx b) => a.Left == b.Left && a.Top == b.Top && a.Right == b.Right && a.Bottom == b.Bottom;
		public static bool operator !=(PaddingEx a, PaddingEx b) => !(a == b);
		public override bool Equals(object obj) => obj is PaddingEx other && this == other;
		/// <summary>
		/// Each side is shifted 8 bits further before the XOR, so for (1, 2, 3, 4) the hash is 1 ^
		/// 512 ^ 196608 ^ 67108864.
		/// </summary>
		public override int GetHashCode() => Left ^ (Top << 8) ^ (Right << 16) ^ (Bottom << 24);
	}
}
