/*
 * Holds two string settings for a custom legend item, a title and a rule type. Both start null and
 * can be filled from a JSON element passed to the constructor, and each setter ends up storing
 * whatever it receives, null included.
 */
using System;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CustomLegendItemOption : OptionBase, CustomLegendItem, IChartOption
	{
		private string titleValue;
		
		private string ruleTypeValue;
		
		[ValueConverterAttribute(typeof(StringConverter), new object[] {true})]
		public string title
		{
			get
			{
				return titleValue;
			}
			
			set
			{
				if (titleValue == null || titleValue != value)
				{
					titleValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(StringConverter), new object[] {true})]
		public string ruleType
		{
			get
			{
				return ruleTypeValue;
			}
			
			set
			{
				if (ruleTypeValue == null || ruleTypeValue != value)
				{
					ruleTypeValue = value;
				}
			}
		}

		/// <summary>
		/// The base gets no JSON so that loading happens here, after both fields are reset. If the
		/// base loaded it, the assignments below would overwrite the loaded values, because a base
		/// constructor runs before this body.
		/// </summary>
		public CustomLegendItemOption(System.Nullable<System.Text.Json.JsonElement> jsonElement = default, System.Nullable<bool> strictMode = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), strictMode)
		{
			titleValue = null;
			ruleTypeValue = null;
			if (jsonElement.HasValue)
			{
				OptionHelper.LoadOptions<CustomLegendItemOption>(this, jsonElement, strictMode);
			}
		}
	}
}
