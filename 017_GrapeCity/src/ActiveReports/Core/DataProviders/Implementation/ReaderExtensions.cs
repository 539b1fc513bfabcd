/*
 * Two StringReader helpers for hand-written parsing: one collects characters up to a limiter, the
 * other consumes a run of whitespace and returns one space per character consumed.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
	static class ReaderExtensions
	{
		public static string ReadUntil(this StringReader comReader, char limiter, bool includeLimiter = false)
		{
			var result = new StringBuilder();

			// Peek returns -1 at the end, so an absent limiter reads the rest. For "ab,c" with ','
			// this returns "ab" and leaves ',' unread unless includeLimiter is set.
			while (comReader.Peek() >= 0 && comReader.Peek() != (ushort)limiter)
				result.Append((char)comReader.Read());

			if (comReader.Peek() >= 0 && includeLimiter)
				result.Append((char)comReader.Read());

			return result.ToString();
		}

		public static string SkipWhitespace(this StringReader comReader)
		{
			var result = new StringBuilder();
			int ch;

			while ((ch = comReader.Peek()) >= 0 && char.IsWhiteSpace((char)ch))
			{
				comReader.Read();
				result.Append(' ');
			}

			return result.ToString();
		}
	}
}
