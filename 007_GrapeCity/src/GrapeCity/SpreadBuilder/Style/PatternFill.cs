/*
 * Describes one fill of the style sheet. Equal fills compare and hash alike, so a style collection
 * keeps each distinct fill once and returns its index.
 */
using System.Drawing;

namespace GrapeCity.SpreadBuilder.Style
{
	/// <summary>
	/// A pattern fill: the pattern and its foreground and background colors.
	/// </summary>
	internal class PatternFill : FillStyle
	{
		public PatternType PatternType { get; set; }
		public Color ForegroundColor { get; set; } = Color.Empty;
		public Color BackgroundColor { get; set; } = Color.Empty;

		/// <summary>
		/// ToArgb gives 0 for both Color.Empty and transparent black, so the IsEmpty checks keep
		/// those two apart.
		/// </summary>
		public override bool Equals(object obj) => obj is PatternFill other && other.PatternType == PatternType
			&& other.ForegroundColor.ToArgb() == ForegroundColor.ToArgb() && other.BackgroundColor.ToArgb() == BackgroundColor.ToArgb()
			&& other.ForegroundColor.IsEmpty == ForegroundColor.IsEmpty && other.BackgroundColor.IsEmpty == BackgroundColor.IsEmpty;

		public override int GetHashCode() => ((int)PatternType * 397) ^ ForegroundColor.ToArgb() ^ (BackgroundColor.ToArgb() << 1);
	}
}
