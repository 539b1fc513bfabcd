/*
 * Pairs a validated name with free content text for chart labels, and loads both from JSON at
 * construction when JSON is given.
 */
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class NamedContentItem : OptionBase, ITextLabel, IChartOption
	{
		private string _name;
		[ValueConverter(typeof(StringConverter), true)]
		[Validator(typeof(StringValidator), true, false, true)]
		public string name
		{
			get
			{
				return _name;
			}
			set
			{
				// Only name passes through StringValidator, and its result replaces the value;
				// content below is stored as given.
				value = new StringValidator(0 != ChartDataLoader.GetIntValue(1), 0 != ChartDataLoader.GetIntValue(0), 0 != ChartDataLoader.GetIntValue(1)).validate(value, "name", this);
				if(_name != value)
				{
					_name = value;
				}
			}
		}
		private string _content;
		[ValueConverter(typeof(StringConverter), true)]
		public string content
		{
			get
			{
				return _content;
			}
			set
			{
				// When the field is still null, the value is assigned whatever it is, including
				// null.
				if(_content == null || _content != value)
				{
					_content = value;
				}
			}
		}
		public NamedContentItem(System.Text.Json.JsonElement? json = null, bool? strict = null) : base(null, strict)
		{
			_name = null;
			_content = null;
			if(json != null)
			{
				OptionHelper.LoadOptions(this, json, strict);
			}
		}
	}
}
