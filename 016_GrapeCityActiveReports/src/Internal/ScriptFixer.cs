/*
 * Rewrites every line break, whether CRLF, lone CR or lone LF, as CRLF; "a\nb\rc" becomes
 * "a\r\nb\r\nc".
 */
using System;
using System.Linq;

namespace GrapeCity.ActiveReports.Internal
{
	internal static class ScriptFixer
	{
		internal static string FixScript(string script)
		{
			return string.Join("\r\n", script.Split(new string[] { "\r\n" }, StringSplitOptions.None)
				.SelectMany(s => s.Split(new string[] { "\r", "\n" }, StringSplitOptions.None)).ToArray());
		}
	}
}
