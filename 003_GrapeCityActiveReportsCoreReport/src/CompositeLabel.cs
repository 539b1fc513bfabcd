/*
 * Builds the text and identity of an axis label. On a categorical scale, the label getter replaces
 * the inherited labelText with the label pattern, if one exists. The id suffix serializes the
 * joined keys. relatedModels gathers the related models of every child into one list.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.DataVisualization.Ticks;
using ScaleType = GrapeCity.DataVisualization.Options.ValueScaleType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CompositeLabel : AxisLabelFormatter
	{
		public override string label
		{
			get
			{
				if( _getAxisView()._getScaleType() == ScaleType.categorical )
				{
					var axisLabel = GetLabelPattern();
					// With no pattern, or on any other scale type, the previously held labelText
					// is returned unchanged.
					if( axisLabel != null )
						labelText = axisLabel;
				}
				return labelText;
			}
		}

		public CompositeLabel( IAxisView axis, string text, AggregateValue value, List<AggregateValue> values, List<string> formats = null ) : base( axis, text, value, values, formats )
		{

		}
		protected override string BuildIdSuffix()
		{
			// Keys ["A","B"] yield "CountOnlyScale:A:B" before serialization.
			var text = Keys.Join( ":" );
			return PolygonHelper.SerializeValue( "CountOnlyScale:" + text );
		}
		public override List<IElementView> relatedModels()
		{
			var array = new List<IElementView>();
			// Flattens one level: each child's related models are pushed one at a time, each
			// wrapped in a single-element array.
			foreach( var item in _getChildren() )
			{
				foreach( var item2 in item.relatedModels() )
				{
					array.Push( new IElementView[] { item2 } );
				}
			}
			return array;
		}
	}
}
