/*
 * Turns a template string into a formatted template segment, but only when the shared expression
 * parser recognises the text as an expression. It returns null for any other text, which lets the
 * registry that calls it try the next builder. One instance is shared through a lazily created
 * singleton, and that instance holds the shared parser.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DefaultTemplateSegmentBuilder : ITemplateSegmentBuilder, IInterfaceQuery
	{
		private static DefaultTemplateSegmentBuilder instance;
		/// <summary>
		/// The Synchronized attribute locks the whole getter, so concurrent first calls cannot
		/// create two instances.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static DefaultTemplateSegmentBuilder _defaultTemplateSegmentBuilder()
		{
			if (instance == null)
			{
				instance = (new DefaultTemplateSegmentBuilder());
			}
			return instance;
		}
		private readonly ExpressionParser parser = ExpressionParser._defaultSyntaxEngine();
		/// <summary>
		/// Returns null for a null template, an empty template, or text the parser rejects. Only
		/// text the parser accepts yields a segment, which keeps the parser and the given format
		/// for later evaluation.
		/// </summary>
		public ITemplateSegment buildTemplateSegment(string template, string format = null)
		{
			if (template != null)
			{
				if (template.Length <= 0)
				{
					return null;
				}
				IExpressionSyntax syntax = parser.parse(template);
				if (syntax != null)
				{
					return (new FormattedTemplateSegment(syntax, parser, format));
				}
			}
			return null;
		}
		/// <summary>
		/// Answers only the name "IClonable", and answers it with this same instance; any other
		/// name yields null.
		/// </summary>
		public IInterfaceQuery queryInterface(string interfaceName)
		{
			if (interfaceName == "IClonable")
			{
				return this;
			}
			return null;
		}
	}
}
