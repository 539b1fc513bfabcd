using System.Globalization;

namespace GrapeCity.ActiveReports.Chart.Parser
{
	/// <summary>
	/// Where and on what text an expression failed to parse.
	/// </summary>
	internal sealed class ParseFailure
	{
		public ParseFailure(int position, string text)
		{
			Position = position;
			Text = text;
		}

		public int Position { get; }

		public string Text { get; }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}: '{1}'", Position, Text);
		}
	}
}
