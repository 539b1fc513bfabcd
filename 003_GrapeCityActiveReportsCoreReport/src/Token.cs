/*
 * Defines the chart expression token along with fixed instances for punctuation, the end marker
 * and the literals true, false and null; each token holds only an immutable kind and text, and
 * ToString returns the text.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A token of a chart expression: its kind and text. The punctuation, keyword and end tokens are
    /// single instances, so the parser compares them by reference.
    /// </summary>
    internal sealed class Token : IToken
    {
        /// <summary>
        /// The end marker is a punctuation token, so compare it by reference, because other tokens
        /// can share its kind.
        /// </summary>
        public static readonly Token EOF = new Token(_TokenKind.Punctuation, "");
        public static readonly Token Dot = new Token(_TokenKind.Punctuation, ".");
        public static readonly Token At = new Token(_TokenKind.Punctuation, "@");
        public static readonly Token OpenParen = new Token(_TokenKind.Punctuation, "(");
        public static readonly Token CloseParen = new Token(_TokenKind.Punctuation, ")");
        public static readonly Token Plus = new Token(_TokenKind.Punctuation, "+");
        public static readonly Token Minus = new Token(_TokenKind.Punctuation, "-");
        public static readonly Token Asterisk = new Token(_TokenKind.Punctuation, "*");
        public static readonly Token Slash = new Token(_TokenKind.Punctuation, "/");
        public static readonly Token Percent = new Token(_TokenKind.Punctuation, "%");
        public static readonly Token Exclamation = new Token(_TokenKind.Punctuation, "!");
        public static readonly Token ExclamationEqual = new Token(_TokenKind.Punctuation, "!=");
        public static readonly Token EqualEqual = new Token(_TokenKind.Punctuation, "==");
        public static readonly Token GreaterThan = new Token(_TokenKind.Punctuation, ">");
        public static readonly Token GreaterThanEqual = new Token(_TokenKind.Punctuation, ">=");
        public static readonly Token LessThan = new Token(_TokenKind.Punctuation, "<");
        public static readonly Token LessThanEqual = new Token(_TokenKind.Punctuation, "<=");
        public static readonly Token AmpersandAmpersand = new Token(_TokenKind.Punctuation, "&&");
        public static readonly Token BarBar = new Token(_TokenKind.Punctuation, "||");
        public static readonly Token OpenBracket = new Token(_TokenKind.Punctuation, "[");
        public static readonly Token CloseBracket = new Token(_TokenKind.Punctuation, "]");
        public static readonly Token Colon = new Token(_TokenKind.Punctuation, ":");
        public static readonly Token Question = new Token(_TokenKind.Punctuation, "?");
        /// <summary>
        /// The literals are identifier tokens; a Token built with the same kind and text is a
        /// different object that is not equal to these, because Equals is not overridden.
        /// </summary>
        public static readonly Token True = new Token(_TokenKind.Ident, "true");
        public static readonly Token False = new Token(_TokenKind.Ident, "false");
        public static readonly Token Null = new Token(_TokenKind.Ident, "null");

        /// <summary>
        /// Public, so tokens outside the fixed instances can be built; the kind and text are stored
        /// without checks, and the text may be null.
        /// </summary>
        public Token(_TokenKind kind, string text)
        {
            _kind = kind;
            _text = text;
        }

        public _TokenKind _kind { get; }

        public string _text { get; }

        /// <summary>
        /// Returns only the text, so two tokens of different kinds with the same text print alike.
        /// </summary>
        public override string ToString() => _text;
    }
}
