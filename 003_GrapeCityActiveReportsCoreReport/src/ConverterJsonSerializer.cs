/*
 * Writes values to an IJsonWriter, choosing a path for each value. Plain values go straight to the
 * writer. Otherwise the first converter that accepts the value writes it, and non-dictionary
 * sequences become arrays. Anything else is written property by property. Converters get this
 * serializer as their provider, so nested values come back through the same dispatch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Writes values as JSON: a value that one of the converters takes is written by it; plain values
    /// as they are, lists as arrays, and other objects by their properties.
    /// </summary>
    internal class ConverterJsonSerializer : IJsonSerializer, IJsonSerializerProvider
    {
        private readonly IJsonSerializerSettings settings;
        private readonly List<IJsonConverter> converters;
        private readonly PropertiesConverter propertiesConverter = new PropertiesConverter();

        public ConverterJsonSerializer(IJsonSerializerSettings settings, List<IJsonConverter> converters)
        {
            this.settings = settings;
            // A null converter list becomes an empty one, so the converter loop needs no null
            // check.
            this.converters = converters ?? new List<IJsonConverter>();
        }

        public IJsonSerializerSettings _getJsonSerializerSettings() => settings;

        public IJsonSerializer _getJsonSerializer() => this;

        public void _serialize(IJsonWriter json, object value)
        {
            // Strings are checked here, before the sequence branch, so a string is written whole
            // rather than as an array of characters, and no converter ever sees one.
            if (value == null || value is string || value is JsonElement || value is bool || value is Enum || value is IConvertible)
            {
                json._writeValue(value);
                return;
            }
            foreach (var converter in converters)
            {
                if (converter._canConvert(value))
                {
                    converter._writeJson(json, value, this);
                    return;
                }
            }
            // Dictionaries skip this branch and reach the property writer instead of becoming
            // arrays.
            if (value is IEnumerable items && !(value is IDictionary))
            {
                json._writeStartArray();
                foreach (var item in items)
                {
                    _serialize(json, item);
                }
                json._writeEndArray();
                return;
            }
            propertiesConverter._writeJson(json, value, this);
        }

        private sealed class PropertiesConverter : PropertyBagConverter
        {
            public override bool _canConvert(object type) => true;

            public override void _writeJson(IJsonWriter writer, object value, IJsonSerializerProvider serializer)
            {
                WriteProperties(writer, value, serializer);
            }
        }
    }
}
