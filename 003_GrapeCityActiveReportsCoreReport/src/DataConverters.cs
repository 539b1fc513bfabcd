/*
 * Turns JSON elements from chart option data into typed legend option values. Each converter's
 * _fromJson branches on the element's JSON kind: null gives null, shorthand forms such as
 * booleans, strings and numbers build a preset or partial option, and JSON objects go through
 * OptionHelper.ApplyOption. ApplyOption stores the raw element on the option and then lets
 * ObjectPopulator fill its properties from it. Shapes a converter does not accept go to
 * ThrowConversionError with an error code, and the return after that call covers the case where it
 * returns. OptionHelper also creates options by type name, turns JSON arrays into dictionary lists
 * and writes options back to JSON text.
 */
#pragma warning disable CS8600, CS8601, CS8602, CS8603, CS8604, CS8605, CS8618, CS8625
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using System.Text.Json;
	using System.Collections.Generic;

	/// <summary>
	/// Reads a stroke style from JSON, where a boolean acts as an on or off switch and an object
	/// gives the full style.
	/// </summary>
	internal class StrokeConverter : CollectionJsonConverter<BackgroundStyle>
	{
		public StrokeConverter(bool strictMode): base(strictMode) { }

		public override BackgroundStyle _fromJson(System.Text.Json.JsonElement element, ExpressionOptions context) 
		{
			if (JsonElementReader.IsNull(element)) return null;
			if (JsonElementReader.IsBoolean(element))
			{
				// A false value means no style, the same result as a JSON null.
				if (!JsonElementReader.GetBoolean(element)) return null;
				// True builds a style with no stroke value and a width taken from
				// ChartDataLoader.GetIntValue(1), so a flag alone turns the stroke on with a fixed
				// width.
				return new StyleOption(default(System.Nullable<System.Text.Json.JsonElement>), context.strictMode) {
					stroke = null,
					strokeWidth = (double)ChartDataLoader.GetIntValue(1)
				};
			}
			if (JsonElementReader.IsObject(element))
			{
				// The object's properties are applied onto a fresh StyleOption that carries the
				// current strict mode.
				return OptionHelper.ApplyOption(new StyleOption(default(System.Nullable<System.Text.Json.JsonElement>), context.strictMode), element, context);
			}
			// Numbers, strings and arrays are reported with the code from GetIntValue(17), and
			// null is returned if that call does not throw.
			ThrowConversionError(element, context, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
			return null;
		}
	}

	internal class AnimationConverter : JsonConverterBase<IAnimation>
	{
		public AnimationConverter(bool strictMode): base(strictMode) { }

		public override IAnimation _fromJson(System.Text.Json.JsonElement element, ExpressionOptions context) 
		{
			if (JsonElementReader.IsNull(element)) return null;
			if (JsonElementReader.IsBoolean(element))
			{
				// As with strokes, false turns animation off and yields null.
				if (!JsonElementReader.GetBoolean(element)) return null;
				// True yields an Animation whose mode, duration, easing and start delay are each
				// read from ChartDataLoader by index, giving fixed defaults for the shorthand.
				return new Animation(default(System.Nullable<System.Text.Json.JsonElement>), context.strictMode) {
					mode = (GrapeCity.DataVisualization.Options.AnimationMode)ChartDataLoader.GetIntValue(1),
					duration = ChartDataLoader.GetDoubleValue(25),
					easing = (GrapeCity.DataVisualization.Options.AnimationEasing)ChartDataLoader.GetIntValue(0),
					startDelay = ChartDataLoader.GetDoubleValue(25)
				};
			}
			if (JsonElementReader.IsObject(element))
			{
				return OptionHelper.ApplyOption(new Animation(default(System.Nullable<System.Text.Json.JsonElement>), context.strictMode), element, context);
			}
			ThrowConversionError(element, context, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
			return null;
		}
	}

	/// <summary>
	/// Builds the legend item list from either one delimited string or an array whose elements are
	/// item strings or item objects.
	/// </summary>
	internal class LegendItemListConverter : JsonConverterBase<System.Collections.Generic.List<SeriesItem>>
	{
		public LegendItemListConverter(bool strictMode): base(strictMode) { }

		public override System.Collections.Generic.List<SeriesItem> _fromJson(System.Text.Json.JsonElement element, ExpressionOptions context) 
		{
			// Null gives null rather than an empty list, and every other accepted shape yields a
			// list that may be empty.
			if (JsonElementReader.IsNull(element)) return null;
			var output = new System.Collections.Generic.List<SeriesItem>();
			if (JsonElementReader.IsString(element))
			{
				// Each piece of the split string is parsed as separate item text, so one string
				// can describe several items.
				foreach (string codePair in StringExtensions.split(JsonElementReader.GetText(element), ""))
				{
					SeriesItem obj = ParseItemText(codePair, context, element);
					// A null item, which appears only when a reported conversion error did not
					// throw, is skipped, so the list holds parsed items only.
					if (obj != null)
					{
						// ArrayExtensions.Push takes an array, so the item is placed into a
						// temporary array at index GetIntValue(0) before it is appended.
						SeriesItem[] items = new SeriesItem[ChartDataLoader.GetIntValue(1)];
						items[ChartDataLoader.GetIntValue(0)] = obj;
						ArrayExtensions.Push(output, items);
					}
				}
			}
			else if (JsonElementReader.IsArray(element))
			{
				foreach (System.Text.Json.JsonElement enumerator in JsonElementReader.GetArray(element))
				{
					SeriesItem obj = ParseItem(enumerator, context);
					if (obj != null)
					{
						SeriesItem[] items = new SeriesItem[ChartDataLoader.GetIntValue(1)];
						items[ChartDataLoader.GetIntValue(0)] = obj;
						ArrayExtensions.Push(output, items);
					}
				}
			}
			else
			{
				// Any other kind is reported, and the list built so far is returned if reporting
				// does not throw.
				ThrowConversionError(element, context, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
			}

			return output;
		}

		/// <summary>
		/// Parses one array element: a string goes through the text form, and an object populates a
		/// new LegendOption2. Anything else is reported with the code from GetIntValue(23), which
		/// differs from the code used for the top-level shape.
		/// </summary>
		private SeriesItem ParseItem(System.Text.Json.JsonElement element, ExpressionOptions context)
		{
			if (JsonElementReader.IsString(element))
			{
				return ParseItemText(JsonElementReader.GetText(element), context, element);
			}
			if (JsonElementReader.IsObject(element))
			{
				return OptionHelper.ApplyOption(new LegendOption2(default(System.Nullable<System.Text.Json.JsonElement>), context.strictMode), element, context);
			}
			ThrowConversionError(element, context, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(23));
			return null;
		}

		private SeriesItem ParseItemText(string text, ExpressionOptions context, System.Text.Json.JsonElement element)
		{
			// Each part is trimmed, so spaces around separators reach neither the plot name nor
			// the type.
			System.Collections.Generic.List<string> arrayOrSingle = ArrayExtensions.Map<string, string>(StringExtensions.split(text, ""), s => StringExtensions.trim(s));
			// The text form needs exactly GetIntValue(3) parts with the first two present: the
			// first part is the plot name and the second the legend type.
			if (arrayOrSingle.Count == ChartDataLoader.GetIntValue(3) && ArrayExtensions.Get<string>(arrayOrSingle, ChartDataLoader.GetIntValue(0)) != null && ArrayExtensions.Get<string>(arrayOrSingle, ChartDataLoader.GetIntValue(1)) != null)
			{
				var typeValue = ArrayExtensions.Get<string>(arrayOrSingle, ChartDataLoader.GetIntValue(1));
				// The type part is matched against LegendType, and _toEnumValueOrNull gives no
				// value when nothing matches.
				System.Nullable<int> castedType = ScriptOperators._toEnumValueOrNull(typeValue, typeof(GrapeCity.DataVisualization.Options.LegendType));
				if (castedType.HasValue)
				{ 
					var legendType = EnumHelpers._enumValueToEnum<GrapeCity.DataVisualization.Options.LegendType>(castedType.Value, typeof(GrapeCity.DataVisualization.Options.LegendType));
					return new LegendOption2(default(System.Nullable<System.Text.Json.JsonElement>), context.strictMode) { plotName = ArrayExtensions.Get<string>(arrayOrSingle, ChartDataLoader.GetIntValue(0)), type = legendType };
				}
				// A text of the right shape with an unknown type is reported with the code from
				// GetIntValue(17), while a wrong part count or a missing part is reported with the
				// code from GetIntValue(24) below.
				ThrowConversionError(element, context, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
				return null;
			}
			ThrowConversionError(element, context, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(24));
			return null;
		}
	}

	internal class StringListConverter2 : JsonConverterBase<System.Collections.Generic.List<string>>
	{
		public StringListConverter2(bool strictMode): base(strictMode) { }

		/// <summary>
		/// Accepts an array, a delimited string or a single value, and returns a list of strings in
		/// each case except null.
		/// </summary>
		public override System.Collections.Generic.List<string> _fromJson(System.Text.Json.JsonElement element, ExpressionOptions context) 
		{
			if (JsonElementReader.IsNull(element)) return null;
			if(JsonElementReader.IsArray(element))
			{
				System.Collections.Generic.List<JsonElement> array = JsonElementReader.GetArray(element);
				return _makeStringList(array, context);
			}

			if (JsonElementReader.IsString(element))
			{
				// A string is split straight into the result, and unlike array elements its parts
				// do not pass through StringConverter.
				var split = StringExtensions.split(JsonElementReader.GetText(element), "");

				return split;
			}
	
			// Any other single value, such as a number or a boolean, is wrapped in a one-element
			// list and converted like an array item.
			System.Collections.Generic.List<System.Text.Json.JsonElement> list = new System.Collections.Generic.List<System.Text.Json.JsonElement>() { element };
			return _makeStringList(list, context);
		}
	
		private System.Collections.Generic.List<string> _makeStringList(System.Collections.Generic.List<System.Text.Json.JsonElement> elements, ExpressionOptions context)
		{
			var output = new System.Collections.Generic.List<string>();
			foreach(var item in elements)
			{
				// Each element goes through a new StringConverter with this converter's strict
				// mode, so the single-string rules apply to each item.
				var value = new StringConverter(strictMode)._fromJson(item, context);
				string[] values = new string[ChartDataLoader.GetIntValue(1)];
				values[ChartDataLoader.GetIntValue(0)] = value;
				ArrayExtensions.Push(output, values);
			}
			return output;
		}
	}

	internal class NullableDoubleConverter2 : JsonConverterBase<System.Nullable<double>>
	{
		public NullableDoubleConverter2(bool strictMode): base(strictMode) { }

		public override System.Nullable<double> _fromJson(System.Text.Json.JsonElement element, ExpressionOptions context) 
		{
			if (JsonElementReader.IsNull(element)) return null;
			// A number is returned as is, so any other kind means the value is not fixed.
			if (JsonElementReader.IsNumber(element)) return JsonElementReader.GetNumber(element);

			// An empty string or "Auto" means no fixed value and yields null without an error, and
			// any other string or kind is reported before null is returned.
			if (!(JsonElementReader.IsString(element) && (JsonElementReader.GetText(element) == "" || JsonElementReader.GetText(element) == "Auto")))
			{
				ThrowConversionError(element, context, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
			}
			return null;
		}
	}

	internal class OptionHelper
	{
		/// <summary>
		/// Wraps the nullable strict flag in a new ExpressionOptions, for callers that have no
		/// context yet.
		/// </summary>
		public static T LoadOptions<T>(T codePairs, System.Nullable<System.Text.Json.JsonElement> _o, System.Nullable<bool> strictMode) where T : IChartOption
		{
			ExpressionOptions context = new ExpressionOptions(strictMode);
			return OptionHelper.ApplyOption<T>(codePairs, _o, context);
		}

		/// <summary>
		/// The cast to OptionBase throws InvalidCastException for an option whose class does not
		/// derive from OptionBase.
		/// </summary>
		public static T ApplyOption<T>(T codePairs, System.Nullable<System.Text.Json.JsonElement> _o, ExpressionOptions context) where T : IChartOption
		{
			// With no JSON the option is returned as given, unchanged.
			if(!_o.HasValue) return codePairs;

			((OptionBase)(object)codePairs)._setOption(_o);
			// The raw element is stored through _setOption before ObjectPopulator copies its
			// properties, and SerializeOption later prefers that stored element.
			return ObjectPopulator.PopulateObject<T>(codePairs, _o.Value, context);
		}

		public static bool ShouldSkip(System.Text.Json.JsonElement _o)
		{
			return ChartDataLoader.GetIntValue(0) != 0;
		}

		public static T CreateByName<T>(string codePairName, System.Nullable<System.Text.Json.JsonElement> _o, ExpressionOptions context) where T : IChartOption
		{
			// The concrete type is looked up by full name in the assembly that defines
			// IChartOption. For an unknown name GetType returns null and CreateInstance throws.
			var typename = "GrapeCity.ActiveReports.Core.ReportItems.Chart.I." + codePairName;
			var type = typeof(IChartOption).Assembly.GetType(typename);
			// The constructor gets an array of GetIntValue(3) slots in which only slot
			// GetIntValue(1) receives the strict flag, and the other slots stay null.
			var arguments = new object[ChartDataLoader.GetIntValue(3)];
			arguments[ChartDataLoader.GetIntValue(1)] = context.strictMode;
			var codePair = (IChartOption)System.Activator.CreateInstance(type, arguments);
			if(_o.HasValue)
			{
				((OptionBase)(object)codePair)._setOption(_o);
				codePair = OptionHelper.ApplyOption<IChartOption>(codePair, _o.Value, context);
			}
			// The cast throws InvalidCastException when the named type does not implement T.
			return (T)(object)codePair;
		}

		/// <summary>
		/// Turns JSON values into plain dictionaries for data use, recursing into arrays. For
		/// example, [{"a":1,"b":[2]}] gives one dictionary where "a" holds the number 1 and "b"
		/// holds a list of one dictionary that keeps 2 under the fixed key.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>> ToDictionaryList(System.Collections.Generic.List<System.Text.Json.JsonElement> values)
		{
			System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>> output1 = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>();
			foreach (System.Text.Json.JsonElement value in values)
			{
				// An object becomes a dictionary of its properties in which scalars keep their
				// values, arrays are converted recursively and nested objects stay as JsonElement
				// values.
				if (!JsonElementReader.IsNull(value) && JsonElementReader.IsObject(value))
				{
					var output2 = new System.Collections.Generic.Dictionary<string, object>();
					JsonElementReader.ForEachProperty(value, new NamedAction<System.Text.Json.JsonElement>((e, name) => {
						if (JsonElementReader.IsNull(e)) DictionaryExtensions.SetEntry<string, object>(output2, name, null);
						else if (JsonElementReader.IsNumber(e)) DictionaryExtensions.SetEntry<string, object>(output2, name, JsonElementReader.GetNumber(e));
						else if (JsonElementReader.IsBoolean(e)) DictionaryExtensions.SetEntry<string, object>(output2, name, JsonElementReader.GetBoolean(e));
						else if (JsonElementReader.IsString(e)) DictionaryExtensions.SetEntry<string, object>(output2, name, JsonElementReader.GetText(e));
						else if (JsonElementReader.IsArray(e)) DictionaryExtensions.SetEntry<string, object>(output2, name, OptionHelper.ToDictionaryList(JsonElementReader.GetArray(e)));
						else if (JsonElementReader.IsObject(e)) DictionaryExtensions.SetEntry<string, object>(output2, name, e);
					}));

					var objectItems = new System.Collections.Generic.Dictionary<string, object>[ChartDataLoader.GetIntValue(1)];
					objectItems[ChartDataLoader.GetIntValue(0)] = output2;
					ArrayExtensions.Push(output1, objectItems);
					continue;
				}

				// A non-object element becomes a dictionary with one entry under key, so every
				// item in the list is a dictionary.
				var output3 = new System.Collections.Generic.Dictionary<string, object>();
				string key = "";
				if (JsonElementReader.IsNull(value)) DictionaryExtensions.SetEntry<string, object>(output3, key, null);
				else if (JsonElementReader.IsNumber(value)) DictionaryExtensions.SetEntry<string, object>(output3, key, JsonElementReader.GetNumber(value));
				else if (JsonElementReader.IsBoolean(value)) DictionaryExtensions.SetEntry<string, object>(output3, key, JsonElementReader.GetBoolean(value));
				else if (JsonElementReader.IsString(value)) DictionaryExtensions.SetEntry<string, object>(output3, key, JsonElementReader.GetText(value));
				else if (JsonElementReader.IsArray(value)) DictionaryExtensions.SetEntry<string, object>(output3, key, OptionHelper.ToDictionaryList(JsonElementReader.GetArray(value)));
				else if (JsonElementReader.IsObject(value)) DictionaryExtensions.SetEntry<string, object>(output3, key, value);

				var items = new System.Collections.Generic.Dictionary<string, object>[ChartDataLoader.GetIntValue(1)];
				items[ChartDataLoader.GetIntValue(0)] = output3;
				ArrayExtensions.Push(output1, items);
			}
			return output1;
		}

		public static string SerializeOption<T>(T codePair) where T : IChartOption
		{
			System.Nullable<System.Text.Json.JsonElement> option = codePair.option();
			// When option() holds a JSON element, that element's text is returned and the current
			// property values are not written.
			if (option.HasValue) return EnumHelpers._toJsonText((object)option);

			var writer = new Utf8JsonValueWriter();
			var converters = new List<IJsonConverter>() { (IJsonConverter)ChartOptionJsonConverter._defaultConverter };
			// The four writer flags come from ChartDataLoader values compared with zero.
			var jsonWriterOptions = new SerializerOptions(ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0);
			var jsonConverterContext = new ConverterJsonSerializer(jsonWriterOptions, converters);
			// The using block disposes the writer after its text has been read.
			using (writer)
			{
				jsonConverterContext._serialize(writer, codePair);
				return writer.ToString();
			}
		}
	}
}
#pragma warning restore CS8600, CS8601, CS8602, CS8603, CS8604, CS8605, CS8618, CS8625
