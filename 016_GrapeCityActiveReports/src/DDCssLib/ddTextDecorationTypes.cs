using System;

namespace DDCssLib
{
	/// <summary>
	/// The values of the "text-decoration" style property; underline and line-through combine.
	/// </summary>
	[Flags]
	internal enum ddTextDecorationTypes
	{
		Inherit = 0,
		None = 1,
		Underline = 2,
		LineThrough = 4,
		Overline = 8
	}
}
