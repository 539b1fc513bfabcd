/*
 * Offset options holding a single offset kept as a string rather than a number and stored without
 * validation. It starts null and can then be loaded from the constructor's JSON element.
 */
using System;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LabelOptionWrapper : OptionBase, IOffsetOptions, IChartOption
	{
		private string offsetValue;
		
		[ValueConverterAttribute(typeof(StringConverter), new object[] {false})]
		public string offset
		{
			get
			{
				return offsetValue;
			}
			
			set
			{
				if (value != offsetValue)
				{
					offsetValue = value;
				}
			}
		}

		/// <summary>
		/// The base is given no JSON so that loading follows the reset of offsetValue; loading
		/// first would let that reset erase the loaded offset.
		/// </summary>
		public LabelOptionWrapper(System.Nullable<System.Text.Json.JsonElement> jsonElement = default, System.Nullable<bool> strictMode = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), strictMode)
		{
			offsetValue = null;
			if (jsonElement.HasValue)
			{
				OptionHelper.LoadOptions<LabelOptionWrapper>(this, jsonElement, strictMode);
			}
		}
	}
}
