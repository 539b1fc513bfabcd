/*
 * Throws ArgumentOutOfRangeException with the argument's name when the value is negative; zero
 * passes.
 */
using System;

namespace GrapeCity.SpreadBuilder
{
	internal static class RangeValidator
	{
		public static void EnsurePostive(int value, string name)
		{
			if (value < 0)
				throw new ArgumentOutOfRangeException(name, value, Resources.BadArgument);
		}
	}
}
