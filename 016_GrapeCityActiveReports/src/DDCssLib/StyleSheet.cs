using System;
using System.Collections.Generic;

namespace DDCssLib
{
	/// <summary>
	/// The named style rules of a report. Rules without a parent inherit from "Normal".
	/// </summary>
	internal sealed class StyleSheet
	{
		/// <summary>The CSS text of the default "Normal" rule.</summary>
		internal const string NormalStyle = "font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black; text-align: left; vertical-align: top; ddo-char-set: 1";

		private static readonly string[][] DefaultRules =
		{
			new[] { "Normal", NormalStyle },
			new[] { "Heading1", "font-size: 16pt; font-weight: bold" },
			new[] { "Heading2", "font-size: 14pt; font-style: italic; font-weight: bold" },
			new[] { "Heading3", "font-size: 13pt; font-weight: bold" },
		};

		private readonly List<StyleSheetRule> _rules = new List<StyleSheetRule>();

		/// <param name="withDefaultRules">Whether the sheet starts with the default rules ("Normal" and the headings).</param>
		public StyleSheet(bool withDefaultRules)
		{
			if (withDefaultRules)
			{
				foreach (var rule in DefaultRules)
					Add(rule[0], rule[1], null);
			}
		}

		public int Count => _rules.Count;

		public StyleSheetRule this[int index] => _rules[index];

		/// <summary>
		/// Adds a rule, or replaces the CSS text of the rule of that name. A rule other than "Normal" whose parent is
		/// not found inherits from "Normal".
		/// </summary>
		public StyleSheetRule Add(string className, string cssText, string parentClassName)
		{
			var rule = GetRuleByClassNameOrNull(className);
			if (rule == null)
			{
				rule = new StyleSheetRule(className) { ParentStyleSheet = this };
				_rules.Add(rule);
			}
			if (!string.Equals(className, "Normal", StringComparison.OrdinalIgnoreCase))
				rule.ParentStyleSheetRule = GetRuleByClassNameOrNull(parentClassName) ?? GetRuleByClassNameOrNull("Normal");
			rule.CSSText = cssText ?? string.Empty;
			return rule;
		}

		/// <summary>
		/// Gets the rule of that name (case aside), or null.
		/// </summary>
		public StyleSheetRule GetRuleByClassNameOrNull(string className)
		{
			if (className == null)
				return null;
			return _rules.Find(rule => string.Equals(rule.ClassName, className, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Gets the rule of that name (case aside), or null.
		/// </summary>
		public StyleSheetRule GetRuleByClassName(string className) => GetRuleByClassNameOrNull(className);

		/// <summary>
		/// Removes every rule.
		/// </summary>
		public void Clear() => _rules.Clear();

		public void Dispose() => Clear();
	}
}
