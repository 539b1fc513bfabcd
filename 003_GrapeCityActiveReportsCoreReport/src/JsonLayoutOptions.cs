/*
 * Adds a string type to the DataField label options. It starts null and can be filled from a JSON
 * element given to the constructor; the setter ends up storing whatever it is given, null
 * included.
 */
using System;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class JsonLayoutOptions : DataField, ITypeOptions, IFieldLabel, IChartOption
	{
		private string typeValue;
		
		[ValueConverterAttribute(typeof(StringConverter), new object[] {true})]
		public string type
		{
			get
			{
				return typeValue;
			}
			
			set
			{
				if (typeValue == null || typeValue != value)
				{
					typeValue = value;
				}
			}
		}

		/// <summary>
		/// No JSON goes to the base, so the load below runs after typeValue is reset and is not
		/// overwritten by it.
		/// </summary>
		public JsonLayoutOptions(System.Nullable<System.Text.Json.JsonElement> jsonElement = default, System.Nullable<bool> strictMode = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), strictMode)
		{
			typeValue = null;
			if (jsonElement.HasValue)
			{
				OptionHelper.LoadOptions<JsonLayoutOptions>(this, jsonElement, strictMode);
			}
		}
	}
}
