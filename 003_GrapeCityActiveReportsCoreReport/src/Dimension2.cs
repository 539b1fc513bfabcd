/*
 * Named dimension that holds its definition and a list of values that callers add to and remove
 * from. _dimensionValues returns that live list itself, so changes made through it, _addValue or
 * _removeValue are seen by every holder of the list.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class Dimension2 : IDimension
	{
		public Dimension2( IDimensionDefinition dimensionDefinition, string name )
		{
			definition = dimensionDefinition;
			values = new List<IDimensionValue>();
			Name = name;
		}

		private readonly IDimensionDefinition definition;
		protected readonly List<IDimensionValue> values;
		private string nameValue;

		public void _addValue( IDimensionValue value )
		{
			ArrayExtensions.Push<IDimensionValue>( values, new[] { value } );
		}

		public bool _removeValue( IDimensionValue value )
		{
			// A negative index from indexOf means the value is absent, and nothing is spliced.
			int index = ArrayExtensions.indexOf<IDimensionValue>( values, value );
			if( index >= 0 ) {
				ArrayExtensions.splice<IDimensionValue>( values, new Nullable<int>( index ), new Nullable<int>( ChartDataLoader.GetIntValue( 1 ) ), Array.Empty<IDimensionValue>() );
				return ChartDataLoader.GetIntValue( 1 ) != 0;
			}
			return ChartDataLoader.GetIntValue( 0 ) != 0;
		}

		public string Name
		{
			get
			{
				return nameValue;
			}
			private set
			{
				nameValue = value;
			}
		}

		public IDimensionDefinition _getDefinition()
		{
			return definition;
		}

		public List<IDimensionValue> _dimensionValues()
		{
			return values;
		}
	}
}
