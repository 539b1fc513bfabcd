/*
 * Turns the text of a property value into a typed value. A number with an optional unit is matched
 * by one pattern and mapped to a unit type, with lengths becoming CssLengthValue. Anything else
 * becomes an Ident keyword holding zero.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace GrapeCity.ActiveReports.FormattedText.SharpVectors.Dom.Css
{
    /// <summary>
    /// A CSS property value as written: a keyword, a number, a percentage or a length.
    /// </summary>
    internal class CssValue
    {
        /// <summary>
        /// The pattern is anchored and case-insensitive: "1.5EM" and ".5pt" match, but "1 px",
        /// "1e3" and "auto" do not, so they become keywords.
        /// </summary>
        private static readonly Regex Number = new Regex(@"^([+-]?(?:\d+\.?\d*|\.\d+))(px|pt|pc|in|cm|mm|em|%)?$", RegexOptions.IgnoreCase);

        public CssValue(string cssText)
        {
            CssText = cssText;
        }

        public string CssText { get; }

        /// <summary>The value of a text: a length (with a unit of length), a number or percentage, else a keyword.</summary>
        public static CssValue Parse(string text)
        {
            text = text.Trim();
            var match = Number.Match(text);
            if (!match.Success)
                return new CssPrimitiveValue(text, CssPrimitiveType.Ident, 0);
            // Uses the invariant culture so "1.5" reads the same whatever the current culture.
            var value = double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
            switch (match.Groups[2].Value.ToLowerInvariant())
            {
                case "":
                    // A bare zero counts as a zero pixel length, so "margin-top: 0" converts like
                    // "0px". Other bare numbers, such as a line-height of "1.2", stay unitless.
                    return value == 0 ? new CssLengthValue(text, CssPrimitiveType.Px, 0) : new CssPrimitiveValue(text, CssPrimitiveType.Number, value);
                case "%":
                    return new CssPrimitiveValue(text, CssPrimitiveType.Percentage, value);
                case "em":
                    return new CssLengthValue(text, CssPrimitiveType.Ems, value);
                case "pt":
                    return new CssLengthValue(text, CssPrimitiveType.Pt, value);
                case "pc":
                    return new CssLengthValue(text, CssPrimitiveType.Pc, value);
                case "in":
                    return new CssLengthValue(text, CssPrimitiveType.In, value);
                case "cm":
                    return new CssLengthValue(text, CssPrimitiveType.Cm, value);
                case "mm":
                    return new CssLengthValue(text, CssPrimitiveType.Mm, value);
                default:
                    // Only "px" reaches here, since it is the one unit the pattern allows that has
                    // no case of its own.
                    return new CssLengthValue(text, CssPrimitiveType.Px, value);
            }
        }
    }
}
