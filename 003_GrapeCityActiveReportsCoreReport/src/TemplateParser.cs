/*
 * Parses template strings containing {{...}} placeholders into ordered lists of literal and
 * formatted segments, and evaluates a parsed template by evaluating each segment and joining the
 * results with no separator. parse first tries to read the whole string as one placeholder, then
 * scans for several placeholders with literal text between them, and otherwise falls back to a
 * single literal segment holding the whole input. One shared instance is handed out by
 * _defaultSyntaxEngine.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TemplateParser :
		IExpressionEvaluator<ITemplateExpression, ISeriesElement, string>,
		IExpressionParser<ITemplateExpression>
	{
		private static TemplateParser _templateStringSyntaxEngine;

		/// <summary>
		/// The Synchronized attribute locks this static method on the type, so concurrent first
		/// calls still create only one instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static TemplateParser _defaultSyntaxEngine()
		{
			if(_templateStringSyntaxEngine == null)
			{
				_templateStringSyntaxEngine = new TemplateParser();
			}
			return _templateStringSyntaxEngine;
		}

		public string evaluate(
			ITemplateExpression syntaxExpression,
			ISeriesElement engine,
			List<IPluginConfig> args,
			PluginCollection context
		)
		{
			if(syntaxExpression == null)
			{
				return null;
			}
			// Example: segments [literal "Total: ", placeholder t:Value] yield "Total: " followed
			// by the placeholder's formatted value.
			return ArrayExtensions.Join<string>(ArrayExtensions.Map<string, ITemplateSegment>(
				syntaxExpression.segments, d => d.evaluate(engine, args, context)
			), "");
		}
		
		public ITemplateExpression parse(string expressionStr)
		{
			if(expressionStr == null)
			{
				return null;
			}
			// A string such as "  {{t:Value,N2}}  " is one placeholder with optional surrounding
			// whitespace and takes this path; "Total {{t:Value}}" does not and goes on to the
			// multi-segment scan.
			var singleSegment = _parseSingleSegment(expressionStr);
			if(singleSegment != null)
			{
				return new ParsedTemplate(
					expressionStr, new List<ITemplateSegment> { singleSegment }
				);
			}
			var segments = _parseMultiSegments(expressionStr);
			// An empty list means the scan produced nothing, so the whole input becomes literal
			// text.
			if(segments.Count > 0)
			{
				return new ParsedTemplate(
					expressionStr, segments
				);
			} else
			{
				var textSegment = new LiteralTemplateSegment(expressionStr);
				return new ParsedTemplate(
			 		expressionStr, new List<ITemplateSegment> { textSegment }
				 );
			}
		}
		private ITemplateSegment _parseSingleSegment(string input)
		{
			// The pattern requires the entire input to be one double-brace pair whose body has no
			// braces, with an optional comma-led tail that the following steps split off as the
			// format.
			var reg = new PatternMatcher(
				@"^\s*\{\{([^{}]+?)(?:\,(.*?)){0,1}\}\}\s*$",
				TextResources.DecodeText("", 57373)
			);
			var m = reg.exec(input);
			if(m != null)
			{
				var text = ArrayExtensions.Get<string>((List<string>)m, 0);
				string format = null;
				var formatReg = new PatternMatcher(TextResources.DecodeText("", 61478), "");
				var formatMatch = formatReg.exec(text);
				if(formatMatch != null)
				{
					format = StringExtensions.substring(
						ArrayExtensions.Get<string>((List<string>)formatMatch, 0), ChartDataLoader.GetDoubleValue(16)
					);
					text = StringExtensions.substring(
						text, ChartDataLoader.GetDoubleValue(0), formatMatch.index + ChartDataLoader.GetDoubleValue(1)
					);
				}
				// The trimmed text and any format go to the registry's segment builder, and
				// whatever it returns becomes the single segment.
				text = TemplateStringHelper._trim(text);
				return TemplateSegmentRegistry._defaultBuildInTemplateSegmentBuilders()._templateSegment(
					text, format, null, null
				);
			}
			return null;
		}
		private List<ITemplateSegment> _parseMultiSegments(string input)
		{
			var segments = new List<ITemplateSegment>();
			// The loop below relies on the matcher keeping lastIndex between exec calls, so each
			// call resumes after the previous match and the loop ends when exec returns null.
			var r = new PatternMatcher(
				@"\{\{([^{}]+?)(?:\,(.*?)){0,1}\}\}\s*",
				TextResources.DecodeText("", 59100)
			);
			var source = _trimEscapeBrace(input);
			double previndex = ChartDataLoader.GetDoubleValue(0);
			PatternMatch m;
			while((m = r.exec(source)) != null)
			{
				// Text between the end of the previous match and the start of this one is kept as
				// a literal segment, so segment order mirrors the input.
				if(m.index != ChartDataLoader.GetDoubleValue(0))
				{
					double index = m.index;
					ArrayExtensions.Push(segments, new ITemplateSegment[]
					{
						new LiteralTemplateSegment(StringExtensions.substring(source, previndex, index))
					});
				}
				// previndex records where this placeholder ended; it bounds the next literal and
				// decides after the loop whether trailing text remains.
				previndex = r.lastIndex;
				string format = null;
				var matched = ArrayExtensions.Get<string>((List<string>)m, 0);
				var text = _trimUnescapeBrace(StringExtensions.substring(
					matched, ChartDataLoader.GetDoubleValue(1), (double)(matched.Length - 1)
				));
				// If the placeholder body ends with a comma-led tail followed by closing braces,
				// that tail is cut off as the format and the text keeps only the part before it.
				var r2 = new PatternMatcher(
					"\\,(.*?)\\}\\}\\s*$",
					""
				);
				var m2 = r2.exec(text);
				if(m2 != null)
				{
					format = StringExtensions.substring(
						ArrayExtensions.Get<string>((List<string>)m2, 0), ChartDataLoader.GetDoubleValue(16)
					);
					text = StringExtensions.substring(
						text, ChartDataLoader.GetDoubleValue(0), m2.index + ChartDataLoader.GetDoubleValue(1)
					);
				}
				text = TemplateStringHelper._trim(text);
				var segment = TemplateSegmentRegistry._defaultBuildInTemplateSegmentBuilders()._templateSegment(
					text, format, null, null
				);
				// Whatever the builder returns is pushed, with no null check.
				ArrayExtensions.Push(segments, new ITemplateSegment[] { segment });
			}
			// Any text after the last placeholder becomes a final literal and passes through
			// _trimUnescapeBrace first; the literals pushed inside the loop do not.
			if(previndex != source.Length)
			{
				ArrayExtensions.Push(segments, new ITemplateSegment[]
				{
					new LiteralTemplateSegment(_trimUnescapeBrace(StringExtensions.substring(source, previndex)))
				});
			}
			return segments;
		}
		
		/// <summary>
		/// Removes a backslash that stands right before a run of braces unless that backslash is
		/// itself preceded by a backslash; for example a\{{b becomes a{{b, while a\\{{b is left as
		/// it is.
		/// </summary>
		private string _trimEscapeBrace(string input)
		{
			var r1 = new PatternMatcher(@"(^|[^\\])\\(\{+)", TextResources.DecodeText("", 61428));
			var replaced = StringExtensions.replace(input, r1, "$1$2");
			var r2 = new PatternMatcher(@"(^|[^\\])\\(\}+)", TextResources.DecodeText("", 61428));
			return StringExtensions.replace(replaced, r2, "$1$2");
		}

		/// <summary>
		/// Works the other way: inserts a backslash before each run of opening or closing braces
		/// that is not already preceded by one, so a{b becomes a\{b.
		/// </summary>
		private string _trimUnescapeBrace(string input)
		{
			var r1 = new PatternMatcher(@"(^|[^\\])({+)", TextResources.DecodeText("", 61759));
			var replaced = StringExtensions.replace(input, r1, "$1\\$2");
			var r2 = new PatternMatcher(@"(^|[^\\])(\}+)", TextResources.DecodeText("", 61759));
			return StringExtensions.replace(replaced, r2, "$1\\$2");
		}
	}
}
