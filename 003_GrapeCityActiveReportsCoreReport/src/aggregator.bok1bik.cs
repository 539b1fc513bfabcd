/*
 * Default builder that always returns the shared AggregateCalculator and answers queryInterface
 * with itself for one type name only, null otherwise.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// default aggregator builder
	/// </summary>
	internal class AggregatorBuilder : IAggregatorBuilderHost, IInterfaceQuery
	{
		public static readonly AggregatorBuilder _defaultAggregatorBuilder = new AggregatorBuilder();

		public IAggregator _buildAggregator()
		{
			return AggregateCalculator._defaultAggregator;
		}

		public IInterfaceQuery queryInterface(string type)
		{
			if (type == TextResources.DecodeText("", 60710))
			{
				return this;
			}
			return null;
		}
	}
}
