/*
 * A dimension definition that holds an encoding, its value fields and a default scale type, all
 * set at construction.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ValueSeriesDefinition : IDimensionDefinition
	{
		public ValueSeriesDefinition( EncodingDefinition encoding, List<IDataFieldDefinition> fieldDefinitions, ValueScaleType scaleType )
		{
			encodingDefinition = encoding;
			// The list becomes an array here, and the getter returns that array itself, so callers
			// can change its elements.
			dataFieldDefinitions = ArrayExtensions.toArray<IDataFieldDefinition>( fieldDefinitions );
			defaultScaleType = scaleType;
		}

		private readonly EncodingDefinition encodingDefinition;

		public EncodingDefinition _getEncodingDefinition()
		{
			return encodingDefinition;
		}

		private readonly IDataFieldDefinition[] dataFieldDefinitions;

		public IDataFieldDefinition[] _getDataFieldDefinitions()
		{
			return dataFieldDefinitions;
		}

		private readonly ValueScaleType defaultScaleType;

		public ValueScaleType _getDefaultScaleType()
		{
			return defaultScaleType;
		}
	}
}
