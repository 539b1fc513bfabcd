/*
 * An expression evaluator that builds each value node as a data path navigator over the requested
 * path.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CachedBuilder : ExpressionEvaluator
	{
		public CachedBuilder(string name, IValueStore<string, IEvaluableExpression> dictionary)
			: base(name, dictionary)
		{
		}

		protected override IValueAccessor<object> CreateValueNode(string path)
		{
			return new DataPathNavigator(path);
		}
	}
}
