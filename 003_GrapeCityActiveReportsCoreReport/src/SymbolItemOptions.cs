/*
 * Describes one chart symbol item: a data value, an optional text-label shape and a
 * SymbolItemType, all filled from JSON when one is passed.
 */
using System;
using System.Text.Json;
using System.Linq;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SymbolItemOptions : OptionBase, ChartDataItem, IChartOption
	{
		private AggregateValue _data;
		[ValueConverter(typeof(PrimitiveValueJsonConverter), false)]
		public AggregateValue data
		{
			get
			{
				return _data;
			}
			set
			{
				if(_data != value)
				{
					_data = value;
				}
			}
		}
		private ITextLabel _shape;
		/// <summary>
		/// Unlike data and type, shape carries no ValueConverter attribute.
		/// </summary>
		public ITextLabel shape
		{
			get
			{
				return _shape;
			}
			set
			{
				if(_shape != value)
				{
					_shape = value;
				}
			}
		}
		private GrapeCity.DataVisualization.Options.SymbolItemType _type;
		/// <summary>
		/// Index is the default both in this attribute and in the constructor, so keep the two in
		/// step when changing either.
		/// </summary>
		[ValueConverter(typeof(NullableIntJsonConverter), true, typeof(GrapeCity.DataVisualization.Options.SymbolItemType), GrapeCity.DataVisualization.Options.SymbolItemType.Index)]
		public GrapeCity.DataVisualization.Options.SymbolItemType type
		{
			get
			{
				return _type;
			}
			set
			{
				if(_type != value)
				{
					_type = value;
				}
			}
		}
		public SymbolItemOptions(System.Text.Json.JsonElement? json = null, bool? strict = null) : base(null, strict)
		{
			// Defaults are set before loading, so JSON values replace them rather than the
			// reverse.
			_data = null;
			_shape = null;
			_type = GrapeCity.DataVisualization.Options.SymbolItemType.Index;
			if(json != null)
			{
				OptionHelper.LoadOptions(this, json, strict);
			}
		}
	}
}
