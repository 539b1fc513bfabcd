/*
 * Abstract base for category encodings that keeps, beside the plot definition, whether null values
 * are excluded and two sort definitions, one general and one for data slices. All three are set
 * once in the constructor and have private setters, so they do not change afterward.
 */
using GrapeCity.DataVisualization.Chart.Components;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal abstract class SortedDataSeriesBase : PlotDefinitionHolder, ICategoryEncoding, EncodingDefinition, IPlotDefinitionHost
	{
		public SortedDataSeriesBase( IPlotDefinition2 plotDefinition, bool excludeNullValues, ISortDefinition sort, ISortDefinition dataSliceSort ) : base( plotDefinition )
		{
			_excludeNulls = excludeNullValues;
			_sortDefinition = sort;
			_dataSliceSortDefinition = dataSliceSort;
		}

		private bool excludeNulls;
		private ISortDefinition sortDefinition;
		private ISortDefinition dataSliceSortDefinition;

		public bool _excludeNulls
		{
			get
			{
				return excludeNulls;
			}
			private set
			{
				excludeNulls = value;
			}
		}

		public ISortDefinition _sortDefinition
		{
			get
			{
				return sortDefinition;
			}
			private set
			{
				sortDefinition = value;
			}
		}

		public ISortDefinition _dataSliceSortDefinition
		{
			get
			{
				return dataSliceSortDefinition;
			}
			private set
			{
				dataSliceSortDefinition = value;
			}
		}
	}
}
