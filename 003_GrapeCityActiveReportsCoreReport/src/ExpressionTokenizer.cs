/*
 * Splits an expression string into tokens, one per call, for a parser that reads through the
 * ITokenStream interface. Each call to _nextToken runs ScanToken from the shared cursor
 * `position`; ScanToken picks a scanner from the current character, and that scanner moves the
 * cursor past what it consumed. All scanners share `position` and read through PeekChar or
 * PeekCodePoint. PeekUnicodeEscape is the one helper that puts the cursor back afterwards. Once
 * the text is used up, every later call yields Token.EOF.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ExpressionTokenizer : ITokenStream
	{
		/// <summary>
		/// Source text; it is sliced directly when building token values, so token text is the raw
		/// source, not unescaped.
		/// </summary>
		private readonly string text;
		/// <summary>
		/// Cached length of `text`; HasMore, PeekUnicodeEscape and ScanToken's bounds checks use
		/// it.
		/// </summary>
		private readonly int length;
		/// <summary>
		/// Read cursor shared by every scanning method; each scanner leaves it just past the
		/// characters it consumed.
		/// </summary>
		private int position;
		/// <summary>
		/// Last token produced; stays null until the first _nextToken call.
		/// </summary>
		private IToken currentToken;

		/// <summary>
		/// A null expression throws at `expression.Length`, so callers must pass a string.
		/// </summary>
		public ExpressionTokenizer(string expression)
		{
			text = expression;
			length = expression.Length;
			position = ChartDataLoader.GetIntValue(0);
			currentToken = null;
		}

		/// <summary>
		/// Returns the current token without scanning; before any _nextToken call this is null.
		/// </summary>
		public IToken _token()
		{
			return currentToken;
		}

		/// <summary>
		/// Scans exactly one token from the cursor; past the end it keeps producing Token.EOF.
		/// </summary>
		public void _nextToken()
		{
			currentToken = ScanToken();
		}

		/// <summary>
		/// The double count is truncated by the int cast before being added to the cursor.
		/// </summary>
		private void Advance(double count)
		{
			position += (int)count;
		}

		private bool HasMore()
		{
			// True only while the cursor lies between the lower bound and `length`; every scanning
			// loop stops on this.
			return ChartDataLoader.GetIntValue(0) <= position && position < length;
		}

		/// <summary>
		/// Skipping whitespace is the only path that loops again. Every other path returns a token,
		/// and an unrecognised character becomes a single-character token of kind 0. The first
		/// switch runs before the identifier check, so characters it handles never reach
		/// ScanIdentifier.
		/// </summary>
		private IToken ScanToken()
		{
			while (HasMore())
			{
				int code = PeekCodePoint(position);
				// Dispatch on the code's offset from a table value: quote characters go to
				// ScanString, a run of ten consecutive codes goes to ScanNumber, and the rest are
				// punctuators.
				switch (code - ChartDataLoader.GetIntValue(79))
				{
				case 1:
				case 6:
					return ScanString();
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
				case 23:
				case 24:
					return ScanNumber();
				case 13:
					Advance(ChartDataLoader.GetDoubleValue(1));
					return Token.Dot;
				case 31:
					Advance(ChartDataLoader.GetDoubleValue(1));
					return Token.At;
				case 7:
					Advance(ChartDataLoader.GetDoubleValue(1));
					return Token.OpenParen;
				case 8:
					Advance(ChartDataLoader.GetDoubleValue(1));
					return Token.CloseParen;
				case 10:
					Advance(ChartDataLoader.GetDoubleValue(1));
					return Token.Plus;
				case 12:
					Advance(ChartDataLoader.GetDoubleValue(1));
					return Token.Minus;
				case 9:
					Advance(ChartDataLoader.GetDoubleValue(1));
					return Token.Asterisk;
				case 14:
					Advance(ChartDataLoader.GetDoubleValue(1));
					return Token.Slash;
				case 0:
					// Two-character operators look one unit ahead with PeekChar, which returns a
					// fixed value past the end instead of reading the string, so a trailing
					// operator falls back to the single-character form.
					if (PeekChar(position + ChartDataLoader.GetIntValue(1)) == ChartDataLoader.GetIntValue(82))
					{
						Advance(ChartDataLoader.GetDoubleValue(16));
						return Token.ExclamationEqual;
					}
					Advance(ChartDataLoader.GetDoubleValue(1));
					return Token.Exclamation;
				case 28:
					if (PeekChar(position + ChartDataLoader.GetIntValue(1)) == ChartDataLoader.GetIntValue(82))
					{
						Advance(ChartDataLoader.GetDoubleValue(16));
						return Token.EqualEqual;
					}
					Advance(ChartDataLoader.GetDoubleValue(1));
					// A lone character with no token of its own becomes a kind-0 token carrying
					// its literal text; the "&", "|" and "#" cases do the same.
					return new Token((_TokenKind)ChartDataLoader.GetIntValue(0), "=");
				case 29:
					if (PeekChar(position + ChartDataLoader.GetIntValue(1)) == ChartDataLoader.GetIntValue(82))
					{
						Advance(ChartDataLoader.GetDoubleValue(16));
						return Token.GreaterThanEqual;
					}
					Advance(ChartDataLoader.GetDoubleValue(1));
					return Token.GreaterThan;
				case 27:
					if (PeekChar(position + ChartDataLoader.GetIntValue(1)) == ChartDataLoader.GetIntValue(82))
					{
						Advance(ChartDataLoader.GetDoubleValue(16));
						return Token.LessThanEqual;
					}
					Advance(ChartDataLoader.GetDoubleValue(1));
					return Token.LessThan;
				case 5:
					if (PeekChar(position + ChartDataLoader.GetIntValue(1)) == ChartDataLoader.GetIntValue(83))
					{
						Advance(ChartDataLoader.GetDoubleValue(16));
						return Token.AmpersandAmpersand;
					}
					Advance(ChartDataLoader.GetDoubleValue(1));
					return new Token((_TokenKind)ChartDataLoader.GetIntValue(0), "&");
				case 30:
					Advance(ChartDataLoader.GetDoubleValue(1));
					return Token.Question;
				case 25:
					Advance(ChartDataLoader.GetDoubleValue(1));
					return Token.Colon;
				}
				// Second dispatch, against a different offset, for brackets and an escape-led
				// identifier start.
				switch (code - ChartDataLoader.GetIntValue(80))
				{
				case 0:
					Advance(ChartDataLoader.GetDoubleValue(1));
					return Token.OpenBracket;
				case 2:
					Advance(ChartDataLoader.GetDoubleValue(1));
					return Token.CloseBracket;
				case 1:
				{
					// Looks at the escape without consuming it; identifier scanning goes ahead
					// only if the decoded value is non-negative and may start an identifier.
					int escaped = PeekUnicodeEscape();
					if (escaped >= ChartDataLoader.GetIntValue(0) && IsIdentifierStart(escaped))
					{
						int start = position;
						// Skips the whole escape sequence at once; the identifier text keeps the
						// escape in its raw form.
						Advance(ChartDataLoader.GetDoubleValue(55));
						ScanIdentifierParts();
						string identifier = StringExtensions.substring(text, start, position);
						return CreateIdentifierToken(identifier);
					}
					Advance(ChartDataLoader.GetDoubleValue(1));
					return new Token((_TokenKind)ChartDataLoader.GetIntValue(0), "#");
				}
				}
				if (code == ChartDataLoader.GetIntValue(81))
				{
					if (PeekChar(position + ChartDataLoader.GetIntValue(1)) == ChartDataLoader.GetIntValue(81))
					{
						Advance(ChartDataLoader.GetDoubleValue(16));
						return Token.BarBar;
					}
					Advance(ChartDataLoader.GetDoubleValue(1));
					return new Token((_TokenKind)ChartDataLoader.GetIntValue(0), "|");
				}
				IToken token = ScanIdentifier(code);
				if (token != null)
				{
					return token;
				}
				// Whitespace is consumed one unit at a time and the loop continues, so runs of
				// blanks produce no tokens.
				if (IsWhiteSpace(code))
				{
					Advance(ChartDataLoader.GetDoubleValue(1));
				}
				else
				{
					// The step width comes from GetCharSize, so a combined code point is passed
					// over as a whole.
					int size = GetCharSize(code);
					Advance(size);
					return new Token((_TokenKind)ChartDataLoader.GetIntValue(0), CharCodeConverter.fromCodePoint(code));
				}
			}
			return Token.EOF;
		}

		/// <summary>
		/// Returns null when the code cannot start an identifier, which tells ScanToken to try its
		/// remaining checks.
		/// </summary>
		private IToken ScanIdentifier(int code)
		{
			if (IsIdentifierStart(code))
			{
				int start = position;
				Advance(GetCharSize(code));
				ScanIdentifierParts();
				string identifier = StringExtensions.substring(text, start, position);
				return CreateIdentifierToken(identifier);
			}
			return null;
		}

		/// <summary>
		/// Consumes identifier parts, including escapes whose decoded value is an identifier part.
		/// The pieces it joins are adjacent slices of `text`, so the returned string equals the raw
		/// span, and callers slice `text` themselves.
		/// </summary>
		private string ScanIdentifierParts()
		{
			string result = "";
			int start = position;
			while (HasMore())
			{
				int code = PeekCodePoint(position);
				if (IsIdentifierPart(code))
				{
					Advance(GetCharSize(code));
					continue;
				}
				// Any character that is neither an identifier part nor the escape lead ends the
				// identifier.
				if (code != ChartDataLoader.GetIntValue(84))
				{
					break;
				}
				code = PeekUnicodeEscape();
				// An escape that fails to decode (-1) or decodes to a non-part ends the
				// identifier, leaving the escape lead for the next token.
				if (ChartDataLoader.GetIntValue(0) > code || !IsIdentifierPart(code))
				{
					break;
				}
				Advance(ChartDataLoader.GetDoubleValue(55));
				result = result + StringExtensions.substring(text, start, position);
				start = position;
			}
			return result + StringExtensions.substring(text, start, position);
		}

		/// <summary>
		/// Keyword matching uses exact, case-sensitive string equality; only these three words map
		/// to shared tokens, and any other word becomes a kind-19 identifier token.
		/// </summary>
		private IToken CreateIdentifierToken(string value)
		{
			if (value == "true")
			{
				return Token.True;
			}
			if (value == "false")
			{
				return Token.False;
			}
			if (value == "null")
			{
				return Token.Null;
			}
			return new Token((_TokenKind)ChartDataLoader.GetIntValue(19), value);
		}

		/// <summary>
		/// Accepts digits, an optional separator plus more digits, and an optional exponent marker
		/// with an optional sign and digits. Nothing is checked, so an exponent marker with no
		/// digits still ends up in the kind-27 token text.
		/// </summary>
		private IToken ScanNumber()
		{
			int start = position;
			ScanDigits();
			if (PeekChar(position) == ChartDataLoader.GetIntValue(85))
			{
				Advance(ChartDataLoader.GetDoubleValue(1));
				ScanDigits();
			}
			if (PeekChar(position) == ChartDataLoader.GetIntValue(86) || PeekChar(position) == ChartDataLoader.GetIntValue(87))
			{
				Advance(ChartDataLoader.GetDoubleValue(1));
				if (PeekChar(position) == ChartDataLoader.GetIntValue(88) || PeekChar(position) == ChartDataLoader.GetIntValue(89))
				{
					Advance(ChartDataLoader.GetDoubleValue(1));
				}
				ScanDigits();
			}
			return new Token((_TokenKind)ChartDataLoader.GetIntValue(27), StringExtensions.substring(text, start, position));
		}

		/// <summary>
		/// Callers use only the cursor movement; the returned slice is discarded in ScanNumber.
		/// </summary>
		private string ScanDigits()
		{
			int start = position;
			while (IsDigit(PeekChar(position)))
			{
				Advance(ChartDataLoader.GetDoubleValue(1));
			}
			return StringExtensions.substring(text, start, position);
		}

		/// <summary>
		/// The opening character is remembered, and only the same character closes the string, so
		/// each quote form may contain the other unescaped.
		/// </summary>
		private IToken ScanString()
		{
			string value = null;
			int quote = PeekChar(position);
			Advance(ChartDataLoader.GetDoubleValue(1));
			int start = position;
			while (HasMore())
			{
				int code = PeekChar(position);
				if (code == quote)
				{
					value = StringExtensions.substring(text, start, position);
					Advance(ChartDataLoader.GetDoubleValue(1));
					break;
				}
				// The escape lead followed by itself or by the quote skips both units, so an
				// escaped quote does not end the string. The escape stays raw in the value.
				if (code == ChartDataLoader.GetIntValue(84))
				{
					int next = PeekChar(position + ChartDataLoader.GetIntValue(1));
					if (next == ChartDataLoader.GetIntValue(84) || next == quote)
					{
						Advance(ChartDataLoader.GetDoubleValue(16));
						continue;
					}
				}
				Advance(ChartDataLoader.GetDoubleValue(1));
			}
			// Reaching the end without a closing quote leaves the cursor at the end and returns a
			// kind-0 token whose text is the error message.
			if (value == null)
			{
				return new Token((_TokenKind)ChartDataLoader.GetIntValue(0), "unterminated string literal");
			}
			return new Token((_TokenKind)ChartDataLoader.GetIntValue(20), value);
		}

		/// <summary>
		/// Non-destructive lookahead. It needs enough units left and the right marker after the
		/// lead, reads a fixed count of hex digits and parses them. It always restores the cursor
		/// and returns -1 when anything fails.
		/// </summary>
		private int PeekUnicodeEscape()
		{
			if (position + ChartDataLoader.GetIntValue(27) < length && PeekChar(position + ChartDataLoader.GetIntValue(1)) == ChartDataLoader.GetIntValue(90))
			{
				int start = position;
				Advance(ChartDataLoader.GetDoubleValue(16));
				string digits = ScanHexDigits(ChartDataLoader.GetDoubleValue(40), false);
				int result = -1;
				if (digits != null && digits != "")
				{
					result = (int)DoubleHelper.parseInt(digits, ChartDataLoader.GetIntValue(32));
				}
				position = start;
				return result;
			}
			return -1;
		}

		/// <summary>
		/// Collects up to `count` characters from the accepted ranges, shifting one range by an
		/// offset. With `unbounded` true, the non-short-circuit OR keeps the loop going until a
		/// non-hex character breaks it.
		/// </summary>
		private string ScanHexDigits(double count, bool unbounded)
		{
			List<int> list = new List<int>();
			while (list.Count < count | unbounded)
			{
				int code = PeekChar(position);
				if (code >= ChartDataLoader.GetIntValue(91) && code <= ChartDataLoader.GetIntValue(92))
				{
					code += ChartDataLoader.GetIntValue(51);
				}
				else if ((code < ChartDataLoader.GetIntValue(93) || code > ChartDataLoader.GetIntValue(94)) && (code < ChartDataLoader.GetIntValue(95) || code > ChartDataLoader.GetIntValue(96)))
				{
					break;
				}
				ArrayExtensions.Push(list, new int[1] { code });
				Advance(ChartDataLoader.GetDoubleValue(1));
			}
			// A short run is discarded, so PeekUnicodeEscape sees an empty string and returns -1;
			// the cursor movement is undone by its caller.
			if (list.Count < count)
			{
				list = new List<int>();
			}
			return CharCodeConverter.fromCharCode(ArrayExtensions.toArray(list));
		}

		/// <summary>
		/// The threshold is the same table value that PeekCodePoint adds when combining two units,
		/// so combined code points advance by the wider step.
		/// </summary>
		private int GetCharSize(int code)
		{
			if (code >= ChartDataLoader.GetIntValue(22))
			{
				return ChartDataLoader.GetIntValue(3);
			}
			return ChartDataLoader.GetIntValue(1);
		}

		/// <summary>
		/// Indices outside the text return the table value at 0 instead of reading the string,
		/// which lets scanners look ahead without their own bounds checks.
		/// </summary>
		private int PeekChar(int index)
		{
			string source = text;
			if (index < ChartDataLoader.GetIntValue(0))
			{
				return ChartDataLoader.GetIntValue(0);
			}
			if (index < source.Length)
			{
				return StringExtensions.charCodeAt(source, index);
			}
			return ChartDataLoader.GetIntValue(0);
		}

		/// <summary>
		/// Returns the single unit unless it lies in the first range and is followed by a unit in
		/// the second range. In that case both are combined into one code point.
		/// </summary>
		private int PeekCodePoint(int index)
		{
			string source = text;
			int sourceLength = source.Length;
			if (index < ChartDataLoader.GetIntValue(0))
			{
				return ChartDataLoader.GetIntValue(0);
			}
			if (index >= sourceLength)
			{
				return ChartDataLoader.GetIntValue(0);
			}
			int high = StringExtensions.charCodeAt(source, index);
			if (ChartDataLoader.GetIntValue(11) > high || high > ChartDataLoader.GetIntValue(97) || sourceLength <= index + ChartDataLoader.GetIntValue(1))
			{
				return high;
			}
			int low = StringExtensions.charCodeAt(source, index + ChartDataLoader.GetIntValue(1));
			if (low > ChartDataLoader.GetIntValue(12) || ChartDataLoader.GetIntValue(98) > low)
			{
				return high;
			}
			return (high - ChartDataLoader.GetIntValue(11)) * ChartDataLoader.GetIntValue(99) + low - ChartDataLoader.GetIntValue(98) + ChartDataLoader.GetIntValue(22);
		}

		/// <summary>
		/// Membership test against a fixed set of single codes plus one contiguous range.
		/// </summary>
		private bool IsWhiteSpace(int code)
		{
			return code == ChartDataLoader.GetIntValue(51)
				|| code == ChartDataLoader.GetIntValue(25)
				|| code == ChartDataLoader.GetIntValue(56)
				|| code == ChartDataLoader.GetIntValue(57)
				|| code == ChartDataLoader.GetIntValue(100)
				|| code == ChartDataLoader.GetIntValue(101)
				|| code == ChartDataLoader.GetIntValue(102)
				|| (code >= ChartDataLoader.GetIntValue(103) && code <= ChartDataLoader.GetIntValue(104))
				|| code == ChartDataLoader.GetIntValue(105)
				|| code == ChartDataLoader.GetIntValue(106)
				|| code == ChartDataLoader.GetIntValue(107)
				|| code == ChartDataLoader.GetIntValue(108)
				|| code == ChartDataLoader.GetIntValue(6)
				|| code == ChartDataLoader.GetIntValue(109)
				|| code == ChartDataLoader.GetIntValue(110)
				|| code == ChartDataLoader.GetIntValue(111);
		}

		/// <summary>
		/// One contiguous range; ScanHexDigits and IsIdentifierPart accept the same range.
		/// </summary>
		private bool IsDigit(int code)
		{
			if (code >= ChartDataLoader.GetIntValue(93))
			{
				return code <= ChartDataLoader.GetIntValue(94);
			}
			return false;
		}

		/// <summary>
		/// Two ranges plus one extra code; unlike IsIdentifierPart it excludes the digit range, so
		/// digits may continue an identifier but not start one.
		/// </summary>
		private bool IsIdentifierStart(int code)
		{
			if (code >= ChartDataLoader.GetIntValue(91) && code <= ChartDataLoader.GetIntValue(31))
			{
				return true;
			}
			if (code >= ChartDataLoader.GetIntValue(95) && code <= ChartDataLoader.GetIntValue(112))
			{
				return true;
			}
			return code == ChartDataLoader.GetIntValue(113);
		}

		private bool IsIdentifierPart(int code)
		{
			if (code >= ChartDataLoader.GetIntValue(91) && code <= ChartDataLoader.GetIntValue(31))
			{
				return true;
			}
			if (code >= ChartDataLoader.GetIntValue(95) && code <= ChartDataLoader.GetIntValue(112))
			{
				return true;
			}
			if (code >= ChartDataLoader.GetIntValue(93) && code <= ChartDataLoader.GetIntValue(94))
			{
				return true;
			}
			return code == ChartDataLoader.GetIntValue(113);
		}
	}
}
