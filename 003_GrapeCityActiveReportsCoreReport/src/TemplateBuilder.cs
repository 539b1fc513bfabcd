/*
 * Turns a legend template string into an evaluable expression, but only when the template starts
 * with "colors:". build first rewrites brace or parenthesis tokens with fixValue and trims the
 * result. It then builds each bracketed segment in the matched text recursively and stores the
 * results keyed by segment. PostBuild wraps the whole value and that map into an
 * ExpressionEvaluator.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TemplateBuilder : IEvaluableExpressionBuilder
	{
		private static TemplateBuilder _instance;

		#region Methods (4) 

		// Public Methods (1) 

		public static TemplateBuilder _defaultBuilder()
		{
			// Single shared builder, created on first use under a lock on the type.
			lock (typeof(TemplateBuilder))
			{
				return _instance == null ? (_instance = new TemplateBuilder()) : _instance;
			}
		}

		// Protected Methods (1) 

		protected virtual IEvaluableExpression PostBuild(string value, IValueStore<string, IEvaluableExpression> colors)
		{
			return new ExpressionEvaluator(value, colors);
		}

		// Private Methods (1) 

		private string fixValue(string value)
		{
			string newValue = value;
			PatternMatcher regex = new PatternMatcher(@"(?<=^|\s)([^\s{}]*?[{(][^{}()]*?[}\)])(?=$|\s)", "g");
			List<string> tokenAtBorder = null;
			PatternMatcher regex2 = new PatternMatcher(@"^[.\d\s%]*t[^\w\^]", "");
			// Matches are read from the original value while the rewrites build up in newValue, so
			// earlier replacements do not shift later matches.
			while ((tokenAtBorder = (List<string>)regex.exec(value)) != null)
			{
				// A token that starts with optional digits, dots, spaces or %, then t and a
				// non-word character, loses its first character and gets a ."," prefix. For
				// example, t(x) becomes .",(x). Any other token, such as {value}, becomes
				// ".",{value}.
				if (regex2.test(tokenAtBorder[0]))
				{
					newValue = StringExtensions.replace(newValue, tokenAtBorder[0], @".""," +
						StringExtensions.substring(tokenAtBorder[0], 1));
				}
				else
				{
					newValue = StringExtensions.replace(newValue, tokenAtBorder[0], @""".""," + tokenAtBorder[0]);
				}
			}
			return newValue;
		}

		// Public Methods (1) 

		public IEvaluableExpression build(string value)
		{
			if (value == null)
				return null;
			value = TemplateStringHelper._trim(fixValue(value));
			var ptnColos = new PatternMatcher(@"^colors:\s*(.+?)", "");
			List<string> tokens = (List<string>)ptnColos.exec(value);

			if (tokens != null)
			{
				IEvaluableExpression pbr = null;
				string colors = tokens[0];
				PatternMatcher ptnColor = new PatternMatcher(@"\[(.*?)\]", "g");
				IValueStore<string, IEvaluableExpression> chartColorMap = new IValueStore<string, IEvaluableExpression>();
				List<string> tk;

				while ((tk = (List<string>)ptnColor.exec(colors)) != null)
				{
					string fullname;
					string self;
					fullname = tk[0];
					self = StringExtensions.substring(fullname, 1, fullname.Length - 1);
					// A segment is only stored when its own recursive build returns non-null,
					// which means the segment must also start with colors:.
					pbr = build(self);
					if (pbr != null)
					{
						// The map key is the full matched text, with the brackets included.
						chartColorMap._set(fullname, pbr);
					}
				}
				IEvaluableExpression colorBuildResults = PostBuild(value, chartColorMap);
				return colorBuildResults;
			}
			// Null is returned for any template without the colors: prefix.
			return null;

		}

		#endregion Methods 
	}
}
