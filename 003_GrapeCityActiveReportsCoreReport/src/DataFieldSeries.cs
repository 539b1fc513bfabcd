/*
 * A category encoding over several data field definitions; the null-exclusion flag and both sort
 * definitions go to SortedDataSeriesBase, and only the field list is kept here.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart.Components;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DataFieldSeries : SortedDataSeriesBase, IMultiFieldCategoryEncoding, ICategoryEncoding, EncodingDefinition, IPlotDefinitionHost
	{
		public DataFieldSeries( IPlotDefinition2 plotDefinition, List<IDataFieldDefinition> fieldDefinitions, bool excludeNullValues, ISortDefinition sort, ISortDefinition dataSliceSort ) : base( plotDefinition, excludeNullValues, sort, dataSliceSort )
		{
			// The caller's list reference is stored, so later changes to that list show through
			// here.
			_dataFieldDefinitions = fieldDefinitions;
		}

		private System.Collections.Generic.List<IDataFieldDefinition> dataFieldDefinitions;

		public System.Collections.Generic.List<IDataFieldDefinition> _dataFieldDefinitions
		{
			get
			{
				return dataFieldDefinitions;
			}
			private set
			{
				dataFieldDefinitions = value;
			}
		}
	}
}
