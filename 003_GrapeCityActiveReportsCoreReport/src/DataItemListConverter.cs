/*
 * Converts a JSON value into a list of ChartDataItem entries: null gives an empty list, an array
 * is walked element by element, and a single object becomes at most one entry. The array walk uses
 * DataItemCollector, whose ReadItem is handed to JsonElementReader.ForEachItem as a callback and
 * appends into the shared Items list. Object elements go to ReadObjectItem, while string elements
 * go through ReadTextLabel and are wrapped in a SymbolItemOptions.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class DataItemListConverter : JsonConverterBase<System.Collections.Generic.List<ChartDataItem>>
    {
        public DataItemListConverter(bool strict)
            : base(strict)
        {
        }

        public override System.Collections.Generic.List<ChartDataItem> _fromJson(System.Text.Json.JsonElement element, ExpressionOptions options)
        {
            DataItemCollector collector = new DataItemCollector();
            collector.Owner = this;
            collector.Options = options;
            if (JsonElementReader.IsNull(new System.Nullable<System.Text.Json.JsonElement>(element)))
            {
                // A null input yields a fresh empty list rather than null, so callers can iterate
                // the result without a null check.
                return new System.Collections.Generic.List<ChartDataItem>();
            }

            // Items is assigned only after the null check, and ReadItem appends into it, so it
            // must exist before ForEachItem runs.
            collector.Items = new System.Collections.Generic.List<ChartDataItem>();
            if (JsonElementReader.IsArray(element))
            {
                JsonElementReader.ForEachItem(element, new IndexedAction<System.Text.Json.JsonElement>(collector.ReadItem));
            }
            else if (JsonElementReader.IsObject(element))
            {
                // A lone object is read like one array entry, but a lone string is not accepted
                // here and falls through to the error branch.
                ChartDataItem item = ReadObjectItem(element, collector.Options);
                if (item != null)
                {
                    // The item is placed into an array sized and indexed by ChartDataLoader values
                    // and pushed onto Items, the same pattern ReadItem uses; a null result from
                    // ReadObjectItem adds nothing.
                    ChartDataItem[] added = new ChartDataItem[ChartDataLoader.GetIntValue(1)];
                    added[ChartDataLoader.GetIntValue(0)] = item;
                    ArrayExtensions.Push<ChartDataItem>(collector.Items, added);
                }
            }
            else
            {
                // Numbers, booleans and other kinds are reported here; if ThrowConversionError
                // returns instead of throwing, the caller still gets the empty list.
                ThrowConversionError(element, collector.Options, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
            }

            return collector.Items;
        }

        /// <summary>
        /// Turns a string or an object into a NamedContentItem: a string becomes the name with no
        /// content, while an object needs a string name and a content element that is absent, null
        /// or a string. ReadItem calls this only with strings, so from there only the string branch
        /// is reached.
        /// </summary>
        private ITextLabel ReadTextLabel(System.Text.Json.JsonElement element, ExpressionOptions options)
        {
            System.Nullable<System.Text.Json.JsonElement> source = default;
            if (JsonElementReader.IsNull(new System.Nullable<System.Text.Json.JsonElement>(element)))
            {
                return null;
            }

            if (JsonElementReader.IsString(element))
            {
                string name = JsonElementReader.GetText(element);
                source = default(System.Nullable<System.Text.Json.JsonElement>);
                return new NamedContentItem(source, options.strictMode) { name = name, content = null };
            }

            if (!JsonElementReader.IsObject(element))
            {
                ThrowConversionError(element, options, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
                return null;
            }

            System.Nullable<System.Text.Json.JsonElement> nameElement;
            if (JsonElementReader.HasProperty(element, TextResources.DecodeText("", 60713)))
            {
                nameElement = new System.Nullable<System.Text.Json.JsonElement>(JsonElementReader.GetProperty(element, TextResources.DecodeText("", 60713)));
            }
            else
            {
                nameElement = default(System.Nullable<System.Text.Json.JsonElement>);
            }

            System.Nullable<System.Text.Json.JsonElement> contentElement;
            if (JsonElementReader.HasProperty(element, TextResources.DecodeText("", 58933)))
            {
                contentElement = new System.Nullable<System.Text.Json.JsonElement>(JsonElementReader.GetProperty(element, TextResources.DecodeText("", 58933)));
            }
            else
            {
                contentElement = default(System.Nullable<System.Text.Json.JsonElement>);
            }

            // IsNull is checked before .Value is read, so an absent property (a default nullable)
            // counts the same as a JSON null here.
            bool nameValid = !JsonElementReader.IsNull(nameElement) && JsonElementReader.IsString(nameElement.Value);
            // Content is optional, so its absence passes, while a missing name fails validation.
            bool contentValid = JsonElementReader.IsNull(contentElement) || JsonElementReader.IsString(contentElement.Value);
            if (nameValid && contentValid)
            {
                string content = null;
                if (!JsonElementReader.IsNull(contentElement))
                {
                    content = JsonElementReader.GetText(contentElement.Value);
                }

                source = default(System.Nullable<System.Text.Json.JsonElement>);
                NamedContentItem label = new NamedContentItem(source, options.strictMode);
                label.name = JsonElementReader.GetText(nameElement.Value);
                label.content = content;
                return label;
            }

            // Errors point at the wrong-typed name or content element rather than the whole
            // object; an object whose name is simply absent or null, with valid content, returns
            // null without any error. For example, a name holding a number fails nameValid and is
            // reported here.
            if (!JsonElementReader.IsNull(nameElement) && !JsonElementReader.IsString(nameElement.Value))
            {
                ThrowConversionError(nameElement.Value, options, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
            }

            if (!JsonElementReader.IsNull(contentElement) && !JsonElementReader.IsString(contentElement.Value))
            {
                ThrowConversionError(contentElement.Value, options, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
            }

            return null;
        }

        /// <summary>
        /// Holds the state shared between _fromJson and the per-element callback; its public fields
        /// are set by _fromJson before the walk starts.
        /// </summary>
        private sealed class DataItemCollector
        {
            public DataItemListConverter Owner;
            public ExpressionOptions Options;
            public System.Collections.Generic.List<ChartDataItem> Items;

            public DataItemCollector()
            {
            }

            /// <summary>
            /// Callback for each array element: objects go to ReadObjectItem, strings become a
            /// SymbolItemOptions whose shape is the label from ReadTextLabel and whose data is
            /// null, and anything else, including a null entry, is reported through
            /// ThrowConversionError.
            /// </summary>
            internal void ReadItem(System.Text.Json.JsonElement element, int index)
            {
                ChartDataItem item = null;
                if (JsonElementReader.IsObject(element))
                {
                    item = Owner.ReadObjectItem(element, Options);
                }
                else if (JsonElementReader.IsString(element))
                {
                    ITextLabel label = Owner.ReadTextLabel(element, Options);
                    if (label != null)
                    {
                        SymbolItemOptions symbol = new SymbolItemOptions(default(System.Nullable<System.Text.Json.JsonElement>), Options.strictMode);
                        // The symbol type is a fixed value taken from ChartDataLoader, the same
                        // for every string entry.
                        symbol.type = (GrapeCity.DataVisualization.Options.SymbolItemType)ChartDataLoader.GetIntValue(0);
                        symbol.shape = label;
                        symbol.data = null;
                        item = symbol;
                    }
                }
                else
                {
                    Owner.ThrowConversionError(element, Options, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
                }

                if (item != null)
                {
                    ChartDataItem[] added = new ChartDataItem[ChartDataLoader.GetIntValue(1)];
                    added[ChartDataLoader.GetIntValue(0)] = item;
                    ArrayExtensions.Push<ChartDataItem>(Items, added);
                }
            }
        }
    }
}
