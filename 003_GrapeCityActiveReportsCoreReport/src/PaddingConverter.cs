/*
 * Reads legend padding as a Margin from JSON strings, numbers or objects, and uses the partial
 * class's _parse for strings. Null gives null, and other kinds are reported through
 * ThrowConversionError.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using System.Text.Json;

	internal partial class PaddingConverter : JsonConverterBase<Margin>
	{
		/// <summary>
		/// Passed to _parse with every string, and the constructor defaults it to true.
		/// </summary>
		private readonly bool _supportTransparent;

		public PaddingConverter(bool strictMode, bool supportTransparent = true): base(strictMode) { _supportTransparent = supportTransparent; }

		public override Margin _fromJson(System.Text.Json.JsonElement element, ExpressionOptions context) 
		{
			if (JsonElementReader.IsNull(element)) return null;
			// If _parse returns null, the string skips the number and object checks and reaches
			// the error report.
			if (JsonElementReader.IsString(element))
			{
				Margin value = _parse(JsonElementReader.GetText(element), context, _supportTransparent);
				if (value != null)
				{
					return value;
				}
			}
			// One number pads evenly: 5 sets left, right, top and bottom to 5.
			if (JsonElementReader.IsNumber(element))
			{
				var value = JsonElementReader.GetNumber(element);

				return new PaddingOption(default(System.Nullable<System.Text.Json.JsonElement>), context.strictMode) {
					left = value,
					right = value,
					top = value,
					bottom = value
				};
			}
			if (JsonElementReader.IsObject(element))
			{
				if (JsonElementReader.HasAnyProperty(element)) return null;
				Margin value = OptionHelper.ApplyOption(new PaddingOption(default(System.Nullable<System.Text.Json.JsonElement>), context.strictMode), element, context);
				return value;
			}
			ThrowConversionError(element, context, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
			return null;
		}
	}

}
