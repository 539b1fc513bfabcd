 /*
  * Converts a legend label option from JSON: an object is applied onto new OverlayLabelOptions,
  * and a plain string becomes OverlayLabelOptions with only its text set. Null gives null, and any
  * other kind is reported through ThrowConversionError.
  */
 #pragma warning disable CS8600, CS8601, CS8602, CS8603, CS8604, CS8605, CS8618, CS8625
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using System.Text.Json;

	internal class TextConverter : CollectionJsonConverter<OverlayLabelOption>
	{
		public TextConverter(bool strictMode): base(strictMode) { }

		public override OverlayLabelOption _fromJson(System.Text.Json.JsonElement element, ExpressionOptions context) 
		{
			if (JsonElementReader.IsNull(element)) return null;
			if (JsonElementReader.IsObject(element))
			{
				return OptionHelper.ApplyOption(new OverlayLabelOptions(default(System.Nullable<System.Text.Json.JsonElement>), context.strictMode), element, context);
			}
			if (JsonElementReader.IsString(element))
			{
				// The string is used as the label text as given, with no trimming and no parsing.
				var text = JsonElementReader.GetText(element);
				return new OverlayLabelOptions(default(System.Nullable<System.Text.Json.JsonElement>), context.strictMode) {
					text = text
				};
			}
			ThrowConversionError(element, context, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
			return null;
		}
	}

}
#pragma warning restore CS8600, CS8601, CS8602, CS8603, CS8604, CS8605, CS8618, CS8625
