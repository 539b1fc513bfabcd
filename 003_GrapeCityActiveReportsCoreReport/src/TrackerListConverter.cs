/*
 * Reads a list of ITracker values by passing each element through ReadTracker to
 * DynamicJsonConverter._toArrayOption, starting from an empty list. Each tracker must be an object
 * carrying a type property that converts to a TrackerType value, and such an object is applied
 * onto a new TrackerOptions.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TrackerListConverter : CollectionJsonConverter<System.Collections.Generic.List<ITracker>>
    {
        public TrackerListConverter(bool strict)
            : base(strict)
        {
        }

        public override System.Collections.Generic.List<ITracker> _fromJson(System.Text.Json.JsonElement element, ExpressionOptions options)
        {
            return DynamicJsonConverter._toArrayOption<ITracker>(element, options, new System.Collections.Generic.List<ITracker>(), new JsonValueReader<ITracker>(ReadTracker), ChartDataLoader.GetIntValue(1) != 0);
        }

        /// <summary>
        /// Null yields null; a non-object, or an object whose type property is absent or converts
        /// to null, is reported through ThrowConversionError.
        /// </summary>
        public ITracker _fromJsonImp(System.Text.Json.JsonElement element, ExpressionOptions options)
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

            if (JsonElementReader.HasProperty(element, TextResources.DecodeText("", 59691)))
            {
                var trackerType = new NullableIntJsonConverter(strictMode, typeof(GrapeCity.DataVisualization.Options.TrackerType), default(System.Nullable<int>))._fromJson(JsonElementReader.GetProperty(element, TextResources.DecodeText("", 59691)), options);
                if (trackerType != null)
                {
                    // The converted value only decides whether this branch is taken; the whole
                    // element is then passed to OptionHelper.ApplyOption.
                    return OptionHelper.ApplyOption<TrackerOptions>(new TrackerOptions(default(System.Nullable<System.Text.Json.JsonElement>), options.strictMode), new System.Nullable<System.Text.Json.JsonElement>(element), options);
                }
            }

            ThrowConversionError(element, options, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
            return null;
        }

        /// <summary>
        /// Adapter matching the JsonValueReader delegate shape so _fromJsonImp can be passed to
        /// _toArrayOption.
        /// </summary>
        private ITracker ReadTracker(System.Text.Json.JsonElement element, ExpressionOptions options)
        {
            return _fromJsonImp(element, options);
        }
    }
}
