using System;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// An error of the workbook builder.
	/// </summary>
	public class SpreadBuilderException : Exception
	{
		public SpreadBuilderException(string message) : base(message)
		{
		}

		public SpreadBuilderException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
