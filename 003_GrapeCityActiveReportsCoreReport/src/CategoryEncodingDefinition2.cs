/*
 * A category encoding that adds a data field definition to the sorted series base. The
 * exclude-nulls flag and the sort definition pass straight to the base, with null as the base's
 * last argument.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CategoryEncodingDefinition2 : SortedDataSeriesBase, ICategoryEncoding2, ICategoryEncoding, EncodingDefinition, IPlotDefinitionHost
	{
		private readonly IDataFieldDefinition dataFieldDefinition;

		public CategoryEncodingDefinition2(IPlotDefinition2 a, IDataFieldDefinition b, bool c, ISortDefinition d) : base(a, c, d, null)
		{
			this.dataFieldDefinition = b;
		}

		public IDataFieldDefinition _getDataFieldDefinition()
		{
			return this.dataFieldDefinition;
		}
	}
}
