/*
 * Gives strings lower-case extension methods that behave like JavaScript string functions. Indexes
 * arrive as doubles and are truncated to int, and many out-of-range positions are clamped or give
 * an empty string or -1 instead of throwing. Regex work goes through PatternMatcher, whose global
 * flag chooses between handling every match and only the first. Shorter overloads forward to
 * fuller ones with limit values such as 0, int.MaxValue or double.MaxValue, and match results are
 * gathered into a PatternMatch list.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    using System;
    using System.Text.RegularExpressions;
    using System.Text;
    using System.Collections.Generic;

    internal static class StringExtensions {
        #region String

        /// <summary>
        /// Unlike charAt, an index outside the string throws here, and at a high surrogate the
        /// combined code point of the pair is returned rather than a single UTF-16 unit.
        /// </summary>
        public static int charCodeAt(this string @this, double index) {
            return char.ConvertToUtf32(@this, (int)index);
        }

        public static string charAt(this string @this, double index) {
            // A negative or too large index gives an empty string; a fractional one such as 1.7 is
            // truncated to 1.
            return index < 0 || index >= @this.Length ? "" : @this[(int)index].ToString();
        }

        public static string concat(this string @this, params string[] strings) {
            StringBuilder sb = new StringBuilder(@this);
            foreach (string str in strings) {
                sb.Append(str);
            }

            return sb.ToString();
        }

        public static int indexOf(this string @this, string searchString) {
            return indexOf(@this, searchString, 0);
        }

        public static int indexOf(this string @this, string searchString, double position) {
            // A null or empty search string gives -1 rather than a match at position.
            if (string.IsNullOrEmpty(searchString)) {
                return -1;
            }
            // The start is clamped to the range 0 to Length, so position -5 searches from 0 and a
            // position past the end searches from Length.
            int ind = @this.IndexOf(searchString, (int)Math.Min(Math.Max(position, 0), @this.Length));
            // The hit must lie at or after the untruncated position: with position 1.5 the search
            // starts at 1, but a hit at 1 is rejected because 1 is less than 1.5.
            return ind >= position && ind >= 0 ? ind : -1;
        }

        public static int lastIndexOf(this string @this, string searchString) {
            // double.MaxValue makes the searched prefix the whole string, so the last occurrence
            // anywhere is found.
            return lastIndexOf(@this, searchString, double.MaxValue);
        }

        public static int lastIndexOf(this string @this, string searchString, double position) {
            if (searchString == null) {
                return -1;
            }
            // Searches only the prefix that a match starting at position could occupy, so with
            // "abab", "ab" and position 1 the hit at 0 is returned.
            int ind = @this.Substring(0, (int)Math.Min(@this.Length, Math.Max(position, 0) + searchString.Length)).LastIndexOf(searchString);
            // A negative position is treated as 0, so only a match starting at index 0 can pass
            // the check below.
            position = position < 0 ? 0 : position;
            return ind >= 0 && position >= ind ? ind : -1;
        }

        public static PatternMatch match(this string @this, string regexpr) {
            var s = @this;
            // Returns null when nothing matches; otherwise the pattern is matched a second time to
            // collect the groups.
            if (!Regex.IsMatch(s, regexpr)) {
                return null;
            }

            var result = new PatternMatch();
            Match m = Regex.Match(s, regexpr);
            foreach (Group g in m.Groups) {
                // Group 0, the whole match, comes first; a group that did not take part adds an
                // empty string here, whereas the PatternMatcher overload adds null.
                ArrayExtensions.Push(result, new[] { g.Value });
            }
            result.input = s;
            result.index = m.Index;
            return result;
        }

        public static PatternMatch match(this string @this, PatternMatcher regexpr) {
            var s = @this;
            if (!regexpr.IsMatch(s)) {
                return null;
            }

            var result = new PatternMatch();
            // In global mode only whole-match values are collected and input and index are left
            // unset; the else branch records every group of the first match.
            if (regexpr.global) {
                foreach (Match m in regexpr.Matches(s)) {
                    result.Add(m.Value);
                }
            }
            else {
                Match m = regexpr.Match(s);
                foreach (Group g in m.Groups) {
                    if (g.Success) {
                        result.Add(g.Value);
                    }
                    else {
                        result.Add(null);
                    }
                }
                result.input = s;
                result.index = m.Index;
            }

            return result;
        }

        public static string replace(this string @this, string substring, string newSubstring) {
            if (substring == null) {
                return @this;
            }
            return @this.Replace(substring, newSubstring);
        }

        public static string replace(this string @this, PatternMatcher regexp, string newSubstring) {
            // Without the global flag the count of 1 limits replacement to the first occurrence.
            return regexp.global ? regexp.Replace(@this, newSubstring) : regexp.Replace(@this, newSubstring, 1);
        }

        /// <summary>
        /// The replacer receives the whole match and group 1; a group number the pattern lacks
        /// yields an empty string.
        /// </summary>
        public static string replace(this string @this, PatternMatcher regexp, Func<string, string, string> replacer) {
            var s = @this;
            if (!regexp.IsMatch(s)) {
                return s;
            }

            if (regexp.global) {
                var replace = "";
                var lastIdx = 0;
                foreach (Match match in regexp.Matches(s)) {
                    GroupCollection gc = match.Groups;
                    string m = replacer(gc[0].Value, gc[1].Value);
                    // The replacer's result goes through Match.Result, so substitution tokens such
                    // as $1 in it are expanded against this match, while text between matches is
                    // copied unchanged.
                    replace += s.Substring(lastIdx, match.Index - lastIdx) + match.Result(m);
                    lastIdx = match.Index + match.Length;
                }
                // Appends whatever follows the last match; without this the tail of the string
                // would be lost.
                replace += s.Substring(lastIdx);
                return replace;
            }
            else {
                Match match = regexp.Match(s);
                GroupCollection gc = match.Groups;
                string m = replacer(gc[0].Value, gc[1].Value);
                return s.Substring(0, match.Index) + match.Result(m) + s.Substring(match.Index + match.Length);
            }
        }

        /// <summary>
        /// Same scheme as the two-argument replacer, but passing groups 0, 1 and 3.
        /// </summary>
        public static string replace(this string @this, PatternMatcher regexp, Func<string, string, string, string> replacer) {
            var s = @this;
            if (!regexp.IsMatch(s)) {
                return s;
            }

            if (regexp.global) {
                var replace = "";
                var lastIdx = 0;
                foreach (Match match in regexp.Matches(s)) {
                    GroupCollection gc = match.Groups;
                    string m = replacer(gc[0].Value, gc[1].Value, gc[3].Value);
                    replace += s.Substring(lastIdx, match.Index - lastIdx) + match.Result(m);
                    lastIdx = match.Index + match.Length;
                }
                replace += s.Substring(lastIdx);
                return replace;
            }
            else {
                Match match = regexp.Match(s);
                GroupCollection gc = match.Groups;
                string m = replacer(gc[0].Value, gc[1].Value, gc[3].Value);
                return s.Substring(0, match.Index) + match.Result(m) + s.Substring(match.Index + match.Length);
            }
        }

        /// <summary>
        /// Same scheme again, passing groups 0, 1, 3 and 14 to the replacer.
        /// </summary>
        public static string replace(this string @this, PatternMatcher regexp,
            Func<string, string, string, string, string> replacer) {
            var s = @this;
            if (!regexp.IsMatch(s)) {
                return s;
            }

            if (regexp.global) {
                var replace = "";
                var lastIdx = 0;
                foreach (Match match in regexp.Matches(s)) {
                    GroupCollection gc = match.Groups;
                    string m = replacer(gc[0].Value, gc[1].Value, gc[3].Value, gc[14].Value);
                    replace += s.Substring(lastIdx, match.Index - lastIdx) + match.Result(m);
                    lastIdx = match.Index + match.Length;
                }
                replace += s.Substring(lastIdx);
                return replace;
            }
            else {
                Match match = regexp.Match(s);
                GroupCollection gc = match.Groups;
                string m = replacer(gc[0].Value, gc[1].Value, gc[3].Value, gc[14].Value);
                return s.Substring(0, match.Index) + match.Result(m) + s.Substring(match.Index + match.Length);
            }
        }

        public static int search(this string @this, string regexpr) {
            // Wraps the pattern in a PatternMatcher with an empty flag string and forwards.
            return search(@this, new PatternMatcher(regexpr, ""));
        }

        public static int search(this string @this, PatternMatcher regexpr) {
            Match m = regexpr.Match(@this);
            return m.Success ? m.Index : -1;
        }

        public static string slice(this string @this, double begin) {
            // An end of int.MaxValue is clamped to Length, so the rest of the string is returned.
            return slice(@this, begin, int.MaxValue);
        }

        /// <summary>
        /// Negative bounds count back from the end: "hello".slice(-3, -1) gives begin 2 and end 4,
        /// so "ll". A begin still negative after that becomes 0, and end at or before begin gives
        /// an empty string.
        /// </summary>
        public static string slice(this string @this, double begin, double end) {
            int @this_length = @this.Length;
            int beginI = (int)begin;
            int endI = (int)end;
            beginI = beginI < 0 ? @this.Length + beginI : beginI;
            endI = endI < 0 ? @this.Length + endI : endI;
            beginI = Math.Max(0, beginI);
            endI = Math.Min(@this_length, endI);
            return endI <= beginI ? "" : @this.Substring(beginI, endI - beginI);
        }

        public static List<String> split(this string @this, string separator) {
            return split(@this, separator, int.MaxValue);
        }

        public static List<String> split(this string @this, string separator, double limit) {
            // A limit of zero or less is treated as no limit.
            var limitI = (int)limit > 0 ? (int)limit : int.MaxValue;
            // A null separator returns the whole string as the single item.
            String[] items = separator == null ? new[] { @this } : @this.Split(new[] { separator }, int.MaxValue, StringSplitOptions.None);
            var result = new List<string>();
            // The string is split fully and the list then cut to the limit: "a,b,c" with "," and
            // limit 2 gives a and b.
            limitI = Math.Min(limitI, items.Length);
            for (int i = 0; i < limitI; i++) {
                result.Add(items[i]);
            }

            return result;
        }

        public static List<string> split(this string @this, PatternMatcher separator) {
            var result = new List<string>();
            foreach (string str in separator.Split(@this)) {
                result.Add(str);
            }
            return result;
        }

        public static string substr(this string @this, double start) {
            return substr(@this, start, int.MaxValue);
        }

        /// <summary>
        /// A negative start counts back from the end and is clamped to 0: "hello".substr(-3, 2)
        /// starts at 2 and gives "ll". A start at or past the end, or a length of zero or less,
        /// gives an empty string.
        /// </summary>
        public static string substr(this string @this, double start, double length) {
            int @this_length = @this.Length;
            var startI = (int)start;
            var lengthI = (int)length;
            startI = startI < 0 ? Math.Max(0, startI + @this_length) : startI;
            if (startI >= @this_length || lengthI <= 0) {
                return "";
            }
            lengthI = Math.Min(lengthI, @this_length - startI);
            return @this.Substring(startI, lengthI);
        }

        public static string substring(this string @this, double start) {
            return substring(@this, start, int.MaxValue);
        }

        public static string substring(this string @this, double start, double end) {
            int @this_length = @this.Length;
            var startI = (int)start;
            var endI = (int)end;
            // Both bounds are clamped to Length, and reversed bounds are swapped, so
            // "hello".substring(4, 1) gives "ell".
            startI = Math.Min(startI, @this_length);
            endI = Math.Min(endI, @this_length);
            if (startI > endI) {
                (startI, endI) = (endI, startI);
            }
            // A start equal to Length yields an empty string.
            if (startI >= @this_length) {
                return "";
            }
            return @this.Substring(startI, endI - startI);
        }

        public static string toLowerCase(this string @this) {
            // ToLower and ToUpper use the current culture, so the locale variants below forward to
            // them unchanged.
            return @this.ToLower();
        }

        public static string toUpperCase(this string @this) {
            return @this.ToUpper();
        }

        public static string toLocaleLowerCase(this string @this) {
            return toLowerCase(@this);
        }

        public static string toLocaleUpperCase(this string @this) {
            return toUpperCase(@this);
        }

        public static int localeCompare(this string @this, string that) {
            // Delegates the comparison entirely to CharCodeConverter.
            return CharCodeConverter._localeCompare(@this, that);
        }

        public static string trim(this string @this) {
            // Trim and its variants strip white space as .NET defines it.
            return @this.Trim();
        }

        public static string trimStart(this string @this) {
            return @this.TrimStart();
        }

        public static string trimEnd(this string @this) {
            return @this.TrimEnd();
        }

        public static string toString(this string @this) {
            // Returns the same instance, as valueOf does below.
            return @this;
        }

        public static string valueOf(this string @this) {
            return @this;
        }

        #endregion
    }
}
