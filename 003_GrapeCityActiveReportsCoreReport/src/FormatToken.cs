/*
 * Encodes a typed token into a {StringValue:{...}} template marker and splits template text back
 * into a list of tokens. When parsing, each marker becomes a token whose type and value are read
 * from type="..." and an optional value="..." inside its inner braces. Text between markers
 * becomes tokens with a null type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class FormatToken : ITypedValue
    {
        private string _type;
        private string _value;
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public string value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        public FormatToken(string type, string text)
        {
            Type = type;
            value = text;
        }

        /// <summary>
        /// Puts key and text between double quotes, separated by a colon, with text inserted as it
        /// is. For example, QuotePair("type", "x") gives "type":"x".
        /// </summary>
        private static string QuotePair(string key, string text)
        {
            string[] parts = new string[5];
            parts[0] = "\"";
            parts[1] = key;
            parts[2] = "\":\"";
            parts[3] = text;
            parts[4] = "\"";
            return string.Concat(parts);
        }

        /// <summary>
        /// For type "x" and value "y", this builds {"type":"x","value":"y"}.
        /// </summary>
        private static string ToJson(ITypedValue token)
        {
            string[] parts = new string[5];
            parts[0] = "{";
            parts[1] = QuotePair("type", token.Type);
            parts[2] = ",";
            parts[3] = QuotePair("value", token.value);
            parts[4] = "}";
            return string.Concat(parts);
        }

        /// <summary>
        /// The value pattern is searched over the whole text only after the type pattern succeeds.
        /// Without a type, both fields stay null. Because [^"]+ needs at least one character,
        /// type="" does not match and gives a null type.
        /// </summary>
        private static ITypedValue ParseToken(string text)
        {
            Regex typePattern = new Regex("{type=\"([^\"]+)\"(?:, *value=\"([^\"]+)\")?}");
            Match typeMatch = typePattern.Match(text);
            Match valueMatch = null;
            if (typeMatch.Success)
            {
                Regex valuePattern = new Regex("value=\"([^\"]+)\"");
                valueMatch = valuePattern.Match(text);
            }

            string type = typeMatch.Success ? typeMatch.Groups[1].Value : null;
            string tokenValue = valueMatch != null && valueMatch.Success ? valueMatch.Groups[1].Value : null;
            return new FormatToken(type, tokenValue);
        }

        /// <summary>
        /// A null token encodes as "" so that it adds nothing to the template.
        /// </summary>
        public static string _toTemplateString(ITypedValue token)
        {
            if (token != null)
            {
                return "{StringValue:" + ToJson(token) + "}";
            }

            return "";
        }

        public static List<ITypedValue> _parse(string text)
        {
            // Group 1 captures the inner {type=...} braces, which ParseToken then reads again on
            // their own.
            Regex pattern = new Regex("{StringValue:({type=\"([^\"]+)\"(?:, *value=\"([^\"]+)\")?})}");
            List<ITypedValue> tokens = new List<ITypedValue>();
            int position = 0;
            Match match;
            // Each search starts at position, the end of the previous marker, so markers are
            // consumed left to right without overlap. Text with no marker leaves the loop at once.
            while ((match = pattern.Match(text, position)).Success)
            {
                int index = match.Index;
                // Literal text is added only when there is a gap before the marker, so two
                // adjacent markers produce no literal token between them.
                if (index > position)
                {
                    tokens.Add(new FormatToken(null, StringExtensions.substr(text, position, index)));
                }

                tokens.Add(ParseToken(match.Groups[1].Value));
                position = index + match.Value.Length;
            }

            // Adds the literal text after the last marker. Empty input yields an empty list. Input
            // such as ab{StringValue:{type="t"}}c gives three tokens: literal text, a token with
            // type t and a null value, and literal text.
            if (position < text.Length)
            {
                tokens.Add(new FormatToken(null, StringExtensions.substr(text, position, text.Length)));
            }

            return tokens;
        }
    }
}
