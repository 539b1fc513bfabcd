/*
 * Exception raised by the chart parser that keeps a ParseFailure and builds its message from it.
 */
namespace GrapeCity.ActiveReports.Chart.Parser
{
	using System;
	using System.Runtime.Serialization;
	using global::ActiveReports.Chart.Internal;

	[Serializable]
	internal class ParserException : Exception
	{
		private ParseFailure failure;

		public ParserException(ParseFailure token)
		{
			failure = token;
		}

		protected ParserException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		public override string Message
		{
			get
			{
				// The message is the failure's text after a fixed prefix.
				return "SharpParser: " + failure.ToString();
			}
		}
	}
}
