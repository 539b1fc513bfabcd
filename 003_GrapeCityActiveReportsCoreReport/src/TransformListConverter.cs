/*
 * Reads a list of data transforms, each becoming a GroupedTransform, BinTransform,
 * CalculateTransform or Unpivot2. _fromJson turns the input into a sequence of elements and keeps
 * the non-null results of ReadTransform. ReadTransform picks the concrete class from an explicit
 * type property when that converts to a value, and otherwise infers it from which marker
 * properties the object carries, checking the four shapes in a fixed order.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TransformListConverter : JsonConverterBase<System.Collections.Generic.List<DataDefinition>>
    {
        public TransformListConverter(bool strict)
            : base(strict)
        {
        }

        public override System.Collections.Generic.List<DataDefinition> _fromJson(System.Text.Json.JsonElement element, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(new System.Nullable<System.Text.Json.JsonElement>(element)))
            {
                // Null input gives an empty list, not null.
                return new System.Collections.Generic.List<DataDefinition>();
            }

            System.Collections.Generic.List<System.Text.Json.JsonElement> elements = new System.Collections.Generic.List<System.Text.Json.JsonElement>();
            if (JsonElementReader.IsArray(element))
            {
                elements = JsonElementReader.GetArray(element);
            }
            else
            {
                // A non-array value is treated as a one-item list, so a single object is accepted
                // and any other scalar still reaches ReadTransform, which reports it.
                elements = new System.Collections.Generic.List<System.Text.Json.JsonElement>(){element};
            }

            System.Collections.Generic.List<DataDefinition> result = new System.Collections.Generic.List<DataDefinition>();
            foreach (var item in elements)
            {
                var transform = ReadTransform(item, options);
                // Null results, from null entries or objects matching no shape, are dropped
                // silently, so the list can be shorter than the input.
                if (transform != null)
                {
                    // The transform is pushed through an array sized and indexed by
                    // ChartDataLoader values, the same pattern the other list converters use.
                    DataDefinition[] added = new DataDefinition[ChartDataLoader.GetIntValue(1)];
                    added[ChartDataLoader.GetIntValue(0)] = transform;
                    ArrayExtensions.Push<DataDefinition>(result, added);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the transform for one element: null for JSON null or an unrecognised shape,
        /// while non-objects and unsupported explicit types are reported through
        /// ThrowConversionError.
        /// </summary>
        private DataDefinition ReadTransform(System.Text.Json.JsonElement element, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(new System.Nullable<System.Text.Json.JsonElement>(element)))
            {
                return null;
            }

            if (!JsonElementReader.IsObject(element))
            {
                ThrowConversionError(element, options, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
                return null;
            }

            System.Nullable<int> typeCode;
            if (JsonElementReader.HasProperty(element, TextResources.DecodeText("", 62016)))
            {
                // The type property is converted against the TransformType enum; if it is absent
                // or converts to no value, the code falls back to inference below.
                typeCode = new NullableIntJsonConverter(strictMode, typeof(GrapeCity.DataVisualization.Options.TransformType), default(System.Nullable<int>))._fromJson(JsonElementReader.GetProperty(element, TextResources.DecodeText("", 62016)), options);
            }
            else
            {
                typeCode = default(System.Nullable<int>);
            }

            System.Nullable<GrapeCity.DataVisualization.Options.TransformType> type;
            if (typeCode.HasValue)
            {
                // The integer code is mapped back to a TransformType with
                // EnumHelpers._enumValueToEnum before the switch.
                type = new System.Nullable<GrapeCity.DataVisualization.Options.TransformType>(EnumHelpers._enumValueToEnum<GrapeCity.DataVisualization.Options.TransformType>(typeCode.Value, typeof(GrapeCity.DataVisualization.Options.TransformType)));
            }
            else
            {
                type = default(System.Nullable<GrapeCity.DataVisualization.Options.TransformType>);
            }

            if (type.HasValue)
            {
                switch (type.GetValueOrDefault())
                {
                    case GrapeCity.DataVisualization.Options.TransformType.Aggregate:
                        return OptionHelper.ApplyOption<GroupedTransform>(new GroupedTransform(default(System.Nullable<System.Text.Json.JsonElement>), options.strictMode), new System.Nullable<System.Text.Json.JsonElement>(element), options);
                    case GrapeCity.DataVisualization.Options.TransformType.Bin:
                        return OptionHelper.ApplyOption<BinTransform>(new BinTransform(default(System.Nullable<System.Text.Json.JsonElement>), options.strictMode), new System.Nullable<System.Text.Json.JsonElement>(element), options);
                    case GrapeCity.DataVisualization.Options.TransformType.Calculate:
                        return OptionHelper.ApplyOption<CalculateTransform>(new CalculateTransform(default(System.Nullable<System.Text.Json.JsonElement>), options.strictMode), new System.Nullable<System.Text.Json.JsonElement>(element), options);
                    case GrapeCity.DataVisualization.Options.TransformType.Unpivot:
                        return OptionHelper.ApplyOption<Unpivot2>(new Unpivot2(default(System.Nullable<System.Text.Json.JsonElement>), options.strictMode), new System.Nullable<System.Text.Json.JsonElement>(element), options);
                }

                // A type that converted to an enum value outside the four handled cases is
                // reported rather than inferred from properties.
                ThrowConversionError(element, options, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
                return null;
            }

            // Inference runs in a fixed order and the first match wins: the single
            // GroupedTransform marker is tested before the Bin, Calculate and Unpivot2 checks,
            // which all need the property keyed by 58366 alongside their own markers. For example,
            // an object with markers 59548, 58954 and 58366 but not 61644 becomes a BinTransform;
            // if it also had 61644 it would become a GroupedTransform.
            if (JsonElementReader.HasProperty(element, TextResources.DecodeText("", 61644)))
            {
                GroupedTransform grouped = OptionHelper.ApplyOption<GroupedTransform>(new GroupedTransform(default(System.Nullable<System.Text.Json.JsonElement>), options.strictMode), new System.Nullable<System.Text.Json.JsonElement>(element), options);
                // type is assigned after ApplyOption, so this value from ChartDataLoader replaces
                // whatever ApplyOption left there; the other inferred branches follow the same
                // order.
                grouped.type = new System.Nullable<GrapeCity.DataVisualization.Options.TransformType>((GrapeCity.DataVisualization.Options.TransformType)ChartDataLoader.GetIntValue(0));
                return grouped;
            }

            if (JsonElementReader.HasProperty(element, TextResources.DecodeText("", 59548)) && JsonElementReader.HasProperty(element, TextResources.DecodeText("", 58954)) && JsonElementReader.HasProperty(element, TextResources.DecodeText("", 58366)))
            {
                BinTransform bin = OptionHelper.ApplyOption<BinTransform>(new BinTransform(default(System.Nullable<System.Text.Json.JsonElement>), options.strictMode), new System.Nullable<System.Text.Json.JsonElement>(element), options);
                bin.type = new System.Nullable<GrapeCity.DataVisualization.Options.TransformType>((GrapeCity.DataVisualization.Options.TransformType)ChartDataLoader.GetIntValue(1));
                return bin;
            }

            // Bin is tested first, so an object carrying both the Bin markers and the Calculate
            // marker 63100 becomes a BinTransform.
            if (JsonElementReader.HasProperty(element, TextResources.DecodeText("", 63100)) && JsonElementReader.HasProperty(element, TextResources.DecodeText("", 58366)))
            {
                CalculateTransform calculate = OptionHelper.ApplyOption<CalculateTransform>(new CalculateTransform(default(System.Nullable<System.Text.Json.JsonElement>), options.strictMode), new System.Nullable<System.Text.Json.JsonElement>(element), options);
                calculate.type = new System.Nullable<GrapeCity.DataVisualization.Options.TransformType>((GrapeCity.DataVisualization.Options.TransformType)ChartDataLoader.GetIntValue(3));
                return calculate;
            }

            if (JsonElementReader.HasProperty(element, TextResources.DecodeText("", 57356)) && JsonElementReader.HasProperty(element, TextResources.DecodeText("", 61697)) && JsonElementReader.HasProperty(element, TextResources.DecodeText("", 58366)))
            {
                Unpivot2 unpivot = OptionHelper.ApplyOption<Unpivot2>(new Unpivot2(default(System.Nullable<System.Text.Json.JsonElement>), options.strictMode), new System.Nullable<System.Text.Json.JsonElement>(element), options);
                unpivot.type = new System.Nullable<GrapeCity.DataVisualization.Options.TransformType>((GrapeCity.DataVisualization.Options.TransformType)ChartDataLoader.GetIntValue(14));
                return unpivot;
            }

            // An object matching no shape returns null without an error, and _fromJson then drops
            // it.
            return null;
        }
    }
}
