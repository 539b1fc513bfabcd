/*
 * Builds formatted template segments from placeholder text, sharing the single ValueSyntaxEngine
 * instance both for parsing the token now and for evaluating it later. One builder instance is
 * handed out by _defaultTemplateSegmentBuilder under a type-level lock.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TemplateSegmentBuilder : ITemplateSegmentBuilder, IInterfaceQuery
	{
		private static TemplateSegmentBuilder _builder;

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static TemplateSegmentBuilder _defaultTemplateSegmentBuilder()
		{
			if(_builder == null)
			{
				_builder = new TemplateSegmentBuilder();
			}
			return _builder;
		}
		private readonly ValueSyntaxEngine _chartViewDataSyntaxEngine
			= ValueSyntaxEngine._defaultSyntaxEngine();

		public ITemplateSegment buildTemplateSegment(
			string tokenString,
			string format = null
		)
		{
			// Null or empty text, or text the value engine cannot parse because it does not start
			// with t:, yields null rather than an exception.
			if(tokenString == null || tokenString.Length <= 0)
			{
				return null;
			}
			var expressionSyntax = _chartViewDataSyntaxEngine.parse(tokenString);
			if (expressionSyntax == null)
			{
				return null;
			}
			return new FormattedSegment(
				expressionSyntax, _chartViewDataSyntaxEngine, format
			);
		}
		/// <summary>
		/// Answers to one interface name only, returning itself; every other name gets null.
		/// </summary>
		public IInterfaceQuery queryInterface(string type)
		{
			if(type == TextResources.DecodeText("", 60522))
			{
				return this;
			}
			return null;
		}
	}
}
