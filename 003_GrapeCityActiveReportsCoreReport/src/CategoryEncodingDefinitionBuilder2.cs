/*
 * Builds a category encoding from sort options. It resolves the option's field against the plot's
 * data schema, builds a sort definition keyed by the resolved field's name, and wraps both
 * together with the exclude-nulls flag. Null is returned when the field is null or empty, or when
 * it cannot be resolved.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CategoryEncodingDefinitionBuilder2 : ICategoryEncodingBuilder<ICategoryEncoding2>
	{
		/// <summary>
		/// Shared instance, used as the default category builder.
		/// </summary>
		public static readonly CategoryEncodingDefinitionBuilder2 _categoryEncodingDefinitionBuilder = new CategoryEncodingDefinitionBuilder2();

		public ICategoryEncoding2 _buildCategoryEncodingDefinition(IPlotDefinition2 a, ISortOptions b)
		{
			if (b.field == null || b.field.Length == 0)
			{
				return null;
			}
			IDataFieldDefinition dataFieldDefinition = FieldDefinitionBuilder._dataFieldDefinitionBuilder._buildDataFieldDefinition(b.field, a._dataSchema, b.label);
			if (dataFieldDefinition != null)
			{
				ISortDefinition sortDefinition = SortDefinitionBuilder._sortDefinitionBuilder._buildSortDefinition(b.sort, a._dataSchema, dataFieldDefinition._dataField._name, default(GrapeCity.DataVisualization.Options.Aggregate?));
				return new CategoryEncodingDefinition2(a, dataFieldDefinition, b.excludeNulls, sortDefinition);
			}
			return null;
		}

		public CategoryEncodingDefinitionBuilder2()
		{
		}
	}
}
