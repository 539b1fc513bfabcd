/*
 * Splits chart legend template paths into pieces and builds value-section templates from
 * selectors. slicePathArray first cuts a path on a delimiter with _split, which honours escaped
 * delimiters by swapping them for a control character that is absent from the path. It then hides
 * special characters behind a pair of unused control characters (_nextLooseChar, _parseTemplate),
 * splits each piece further and normalizes it. Finally it restores the hidden characters.
 * getTemplateValueSection rewrites selectors with _replaceArgs and puts them into one of the
 * templateItemStrings.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Holds only static helpers; the one piece of shared state is the read-only
    /// templateItemStrings list.
    /// </summary>
    internal class TemplateStringHelper
    {
        public static List<string> _split(string path, string delimiter)
        {
            // The delimiter must be exactly one character, since it is read with charAt(0) and
            // later swapped one for one with a single placeholder character.
            if (path == null || delimiter == null || delimiter.Length > 1 || StringExtensions.charAt(delimiter, 0) == TextResources.DecodeText("", 57902))
            {
                throw new ChartFormatException(ErrorCode.DeserializeFailed, new object[] { delimiter });
            }
            if (StringExtensions.indexOf(path, delimiter) >= 0)
            {
                // When the whole path matches this brace pattern and the matched text has an odd
                // length, an empty list is returned.
                var match = StringExtensions.match(path, new PatternMatcher(@"^[^{]*}\s*$", ""));
                if (match != null && ArrayExtensions.Get<string>((List<string>)match, 0).Length % 2 == 1)
                {
                    return new List<string>();
                }
                // The placeholder comes from _delimitChar, so it never occurs in the path and
                // cannot be confused with real text when it is mapped back after the split.
                var delimitChar = _delimitChar(path);
                var delimitPattern = new PatternMatcher(delimitChar, TextResources.DecodeText("", 58493));
                var escaped = StringExtensions.replace(path, new PatternMatcher(TextResources.DecodeText("", 58650) + _escapeRegexpString(delimiter), TextResources.DecodeText("", 58493)), (item, escapes) =>
                {
                    // When the captured run before a delimiter has odd length, the delimiter
                    // counts as escaped. One character of the run is dropped and the delimiter
                    // becomes the placeholder, so split passes over it. An even run leaves the
                    // match as it is.
                    return escapes.Length % 2 != 0 ? StringExtensions.substr(escapes, 0, escapes.Length - 1) + delimitChar : item;
                });
                // Each piece gets its placeholders turned back into the literal delimiter.
                return ArrayExtensions.Map(StringExtensions.split(escaped, delimiter), x => StringExtensions.replace(x, delimitPattern, delimiter));
            }
            // A path with no delimiter comes back as a one-element list.
            return new List<string>() { path };
        }

        public static string _normalize(string s)
        {
            if (s == "")
            {
                return s;
            }
            // Collapses a closing brace, underscore and opening brace, with any whitespace around
            // them, into a single underscore.
            return StringExtensions.replace(s, new PatternMatcher(@"\s*}\s*_\{\s*", TextResources.DecodeText("", 59307)), "_");
        }

        public static string _trim(string s)
        {
            if (s == "")
            {
                return s;
            }
            s = StringExtensions.replace(s, new PatternMatcher(TextResources.DecodeText("", 61446), ""), "");
            // Drops trailing "{" characters one at a time until none remain at the end.
            while (new PatternMatcher(@"\{$", "").exec(s) != null)
            {
                if (new PatternMatcher(@"}\s*$", "").test(s))
                {
                    break;
                }
                s = StringExtensions.slice(s, 0, -1);
            }
            return s;
        }

        private static string _escapeRegexpString(string s)
        {
            // Prefixes each regex metacharacter in the class with a backslash, so the delimiter is
            // matched literally inside the pattern built in _split.
            return StringExtensions.replace(s, new PatternMatcher(@"([\x5e\x5d\x24\x2e\x7c\x3f\x2a\x2b\x28\x29\x7b\x7d])", TextResources.DecodeText("", 60641)), @"\$1");
        }

        private static PatternMatcher _argsPattern(List<string> extraChars)
        {
            // Joins the extra characters into one string, rewrites it with a fixed pattern, and
            // wraps it between a fixed prefix and suffix to form the argument pattern.
            string ext = StringExtensions.replace(ArrayExtensions.Join(extraChars, ""), new PatternMatcher(TextResources.DecodeText("", 62238), TextResources.DecodeText("", 60450)), TextResources.DecodeText("", 58158));
            return new PatternMatcher(TextResources.DecodeText("", 58102) + ext + TextResources.DecodeText("", 58300), TextResources.DecodeText("", 60450));
        }

        private static string _delimitChar(string s)
        {
            // Tries character code 0 first, then codes 11 to 63 in order. For example, a string
            // that contains codes 0 and 11 gets code 12. It throws once every candidate is taken.
            int code = 0;
            string codeChar = CharCodeConverter.fromCharCode(new int[] { code });
            while (StringExtensions.indexOf(s, codeChar) != -1)
            {
                if (code == 0)
                {
                    code = 11;
                }
                else
                {
                    code++;
                }
                if (code >= 64)
                {
                    throw new ChartTypeException(ErrorCode.DeserializeFailed, new object[] { s });
                }
                codeChar = CharCodeConverter.fromCharCode(new int[] { code });
            }
            return codeChar;
        }

        private static string _nextLooseChar(string s)
        {
            // Tests the pairs 11/12, 13/14 and so on, and returns the first pair whose two
            // characters are both absent. For example, a string containing code 12 skips 11/12 and
            // gets 13/14.
            int code = 11;
            while (true)
            {
                string r = CharCodeConverter.fromCharCode(new int[] { code });
                if (StringExtensions.indexOf(s, r) == -1)
                {
                    string r2 = CharCodeConverter.fromCharCode(new int[] { code + 1 });
                    if (StringExtensions.indexOf(s, r2) == -1)
                    {
                        return r + r2;
                    }
                }
                code += 2;
                if (code >= 64)
                {
                    throw new ChartTypeException(ErrorCode.DeserializeFailed, new object[] { s });
                }
            }
        }

        private static string _parseTemplate(string template, string escapeChar, string escapedChar, bool isRegexp)
        {
            // Both strings are parallel maps, with position j of one matching position j of the
            // other, so their lengths must agree.
            if (escapeChar == null || escapedChar == null || escapeChar.Length != escapedChar.Length)
            {
                throw new ChartFormatException(ErrorCode.token_without_escape, new object[] { escapeChar, escapedChar });
            }
            if (isRegexp)
            {
                // Regex mode is the reverse pass: each placeholder character is turned back into
                // the character at the same position in escapeChar.
                for (int i = escapedChar.Length, j = 0; j < i; j++)
                {
                    template = StringExtensions.replace(template, new PatternMatcher(StringExtensions.charAt(escapedChar, j), TextResources.DecodeText("", 61757)), StringExtensions.charAt(escapeChar, j));
                }
                return template;
            }
            return StringExtensions.replace(template, new PatternMatcher(TextResources.DecodeText("", 57462), TextResources.DecodeText("", 61757)), (item, c) =>
            {
                // Forward pass: the captured character is looked up in escapeChar and replaced by
                // its partner in escapedChar. The match is kept when the lookup gives null or an
                // empty string.
                var s = StringExtensions.charAt(escapedChar, StringExtensions.indexOf(escapeChar, c));
                if (s != null && s != "")
                {
                    return s;
                }
                return item;
            });
        }

        private static string _replaceArgs(string s, List<string> extraChars)
        {
            return StringExtensions.replace(s, _argsPattern(extraChars), TextResources.DecodeText("", 62083));
        }

        public static string getTemplateValueSection(string selector, string secondarySelector, bool isHorizontal)
        {
            var op = StringExtensions.split(TextResources.DecodeText("", 59925), "");
            var section = _replaceArgs(selector, op);
            if (secondarySelector != null && secondarySelector != "")
            {
                secondarySelector = TextResources.DecodeText("", 62804) + _replaceArgs(secondarySelector, op);
            }
            else
            {
                secondarySelector = "";
            }
            // Index 0 is the horizontal template and index 1 the other. With the rewritten
            // selector S, horizontal and no secondary selector, the result is "{i: S}}".
            return StringExtensions.replace(ArrayExtensions.Get(templateItemStrings, isHorizontal ? 0 : 1), new PatternMatcher(@"%1", TextResources.DecodeText("", 59918)), section) + secondarySelector + @"}";
        }

        public static List<string> slicePathArray(string path)
        {
            var s = _split(path, TextResources.DecodeText("", 63328));
            var a = new List<string>();
            var j = s.Count;
            if (!(j > 0))
            {
                return a;
            }
            var extraArgs = TextResources.DecodeText("", 59208);
            // The placeholder pair is chosen from the whole path, so it is absent from every
            // component. It must match extraArgs in length or _parseTemplate throws.
            var _escape = _nextLooseChar(path);
            for (var y = 0; y < j; y++)
            {
                var component = ArrayExtensions.Get(s, y);
                component = _parseTemplate(component, extraArgs, _escape, false);
                var p = StringExtensions.split(component, new PatternMatcher(@"\s*([^{]*})\s*", ""));
                // Only non-empty pieces of the brace split are kept. A component that yields none,
                // such as an empty one, is pushed whole.
                p = ArrayExtensions.filter(p, v => v != null && v != "");
                if (p.Count > 0)
                {
                    a = ArrayExtensions.concat(a, p);
                    continue;
                }
                ArrayExtensions.Push(a, new string[] { component });
            }
            return ArrayExtensions.Map(a, x =>
            {
                // Each piece is normalized first, then its placeholders are mapped back to the
                // original characters.
                return _parseTemplate(_normalize(x), extraArgs, _escape, true);
            });
        }

        /// <summary>
        /// "%1" is the slot that getTemplateValueSection fills with the rewritten selector.
        /// </summary>
        public static readonly List<string> templateItemStrings = new List<string>() { @"{i: %1}", @"{j: %1}" };
    }
}
