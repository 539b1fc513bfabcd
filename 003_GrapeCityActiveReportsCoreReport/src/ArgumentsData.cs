/*
 * Holds one radius value for a chart option, checked by DoubleValidator on each assignment and
 * filled from JSON when the constructor receives it.
 */
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ArgumentsData : OptionBase, IRadiusOption, IChartOption
	{
		private double _radius;
		[ValueConverter(typeof(NullableDoubleConverter), true, 0.9)]
		[Validator(typeof(DoubleValidator), true, 0, 1, true)]
		public double radius
		{
			get
			{
				return _radius;
			}
			set
			{
				// Whatever validate returns replaces the incoming value before the change check,
				// so the validator decides what gets stored.
				value = new DoubleValidator(0 != ChartDataLoader.GetIntValue(1), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetIntValue(1), 0 != ChartDataLoader.GetIntValue(1), 0 != ChartDataLoader.GetIntValue(0)).validate(value, "radius", this);
				if(_radius != value)
				{
					_radius = value;
				}
			}
		}
		public ArgumentsData(System.Text.Json.JsonElement? json = null, bool? strict = null) : base(null, strict)
		{
			_radius = ChartDataLoader.GetDoubleValue(38);
			if(json != null)
			{
				OptionHelper.LoadOptions(this, json, strict);
			}
		}
	}
}
