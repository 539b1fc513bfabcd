/*
 * Builds JSON text in memory through name, value and start/end calls, turning each value into a
 * JSON token by its runtime type. ToString flushes the writer before it decodes the buffered UTF-8
 * bytes, so it can be called mid-document.
 */
using System;
using System.IO;
using System.Text;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Writes JSON text into memory; ToString gives the text written so far.
    /// </summary>
    internal class Utf8JsonValueWriter : IJsonWriter, IDisposable
    {
        private readonly MemoryStream stream = new MemoryStream();
        private readonly Utf8JsonWriter writer;

        public Utf8JsonValueWriter()
        {
            writer = new Utf8JsonWriter(stream);
        }

        public void _writeName(string name) => writer.WritePropertyName(name);

        /// <summary>
        /// The cases are tried in order. Enums implement IConvertible with an integral type code,
        /// so the Enum case must come before the numeric one or they would be written as numbers
        /// rather than names.
        /// </summary>
        public void _writeValue(object value)
        {
            switch (value)
            {
                case null: writer.WriteNullValue(); break;
                case JsonElement element: element.WriteTo(writer); break;
                case string text: writer.WriteStringValue(text); break;
                case bool flag: writer.WriteBooleanValue(flag); break;
                case Enum item: writer.WriteStringValue(item.ToString()); break;
                case double number: WriteNumber(number); break;
                // A float widens to double here, so NaN and infinities of either type become null.
                case float number: WriteNumber(number); break;
                // Type codes SByte through Decimal cover the integral types and decimal: int 3
                // writes 3. Char and DateTime lie outside that range and reach the default string
                // case.
                case IConvertible number when number.GetTypeCode() >= TypeCode.SByte && number.GetTypeCode() <= TypeCode.Decimal:
                    writer.WriteNumberValue(Convert.ToDecimal(number)); break;
                default: writer.WriteStringValue(value.ToString()); break;
            }
        }

        private void WriteNumber(double number)
        {
            // JSON has no NaN or infinities: they are written as null.
            if (double.IsNaN(number) || double.IsInfinity(number)) writer.WriteNullValue();
            else writer.WriteNumberValue(number);
        }

        public void _writeStartObject() => writer.WriteStartObject();

        public void _writeEndObject() => writer.WriteEndObject();

        public void _writeStartArray() => writer.WriteStartArray();

        public void _writeEndArray() => writer.WriteEndArray();

        public override string ToString()
        {
            // Utf8JsonWriter buffers its output, so without this flush the stream can lack the
            // latest tokens.
            writer.Flush();
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public void dispose() => Dispose();

        public void Dispose()
        {
            writer.Dispose();
        }
    }
}
