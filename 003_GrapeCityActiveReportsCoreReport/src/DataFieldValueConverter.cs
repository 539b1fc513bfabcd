/*
 * Turns raw row data into values for a field definition. Both public entry points first unwrap the
 * field through IOriginalFieldSteps, then accept either a single row object or an array of rows;
 * for an array, the first row yielding a non-null value wins. _toValue returns the raw
 * AggregateValue, turned into a date when a date field's value passes a type check and parses.
 * _toItem dispatches on the field's interface to a typed reader in DataValueReader. Non-array data
 * is read only when its runtime type name matches a decoded resource string; otherwise the result
 * is null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DataFieldValueConverter
    {
        /// <summary>
        /// Follows originalField() links recursively until it reaches a field that is not an
        /// IOriginalFieldSteps, and returns that field.
        /// </summary>
        public static IFieldDefinition _getDataField(IFieldDefinition field)
        {
            return field is IOriginalFieldSteps ? DataFieldValueConverter._getDataField(((IOriginalFieldSteps)field).originalField()) : field;
        }

        public static AggregateValue _toValue(IFieldDefinition field, object data)
        {
            field = DataFieldValueConverter._getDataField(field);
            AggregateValue obj = null;
            // When data is null, reading is skipped entirely and obj stays null.
            if (data != null)
            {
                // Rows are scanned in order and the first non-null AggregateValue is kept. For
                // example, if the first row yields null and the second yields 5, the result is 5
                // and the third row is never read.
                if (ArrayUtil.isArray(data))
                {
                    foreach (object item in ObjectExtensions.asArray<object>(data))
                    {
                        AggregateValue dataValue = DataValueReader._dataValue(item, field.Name);
                        if (dataValue != null)
                        {
                            obj = dataValue;
                            break;
                        }
                    }
                }
                else if (DoubleHelper.TypeOf(data) == TextResources.DecodeText("", 63389))
                    obj = DataValueReader._dataValue(data, field.Name);
            }
            // Date fields get a second pass: a value passing the type check is cast to string and
            // parsed with the field's own parser. A successful parse is returned as a date-time
            // value; a failed parse falls through to return the raw value.
            if (field is IDateFieldDefinition && DoubleHelper.TypeOf(obj) == TextResources.DecodeText("", 60346))
            {
                ScriptDate date = ((IDateFieldDefinition)field)._dateParser()._parseDate((string)obj);
                if (date != null)
                    return (AggregateValue)DataValueConverter.TryToDateTimeValue((AggregateValue)date);
            }
            return obj;
        }

        /// <summary>
        /// Dispatch order matters when a field implements several interfaces. Numeric is checked
        /// first, then string, date and basic, and any remaining IChartDataField goes to
        /// ToUnknownItem. Any other field gives null.
        /// </summary>
        public static AggregateValue _toItem(IFieldDefinition field, object data)
        {
            field = DataFieldValueConverter._getDataField(field);
            if (field is INumericDataField)
                return (AggregateValue)DataFieldValueConverter.ToNumberItem(field is INumericDataField ? (INumericDataField)field : (INumericDataField)null, data);
            if (field is IStringDataField)
                return (AggregateValue)DataFieldValueConverter.ToStringItem(field is IStringDataField ? (IStringDataField)field : (IStringDataField)null, data);
            if (field is IDateFieldDefinition)
                return (AggregateValue)DataFieldValueConverter.ToDateItem(field is IDateFieldDefinition ? (IDateFieldDefinition)field : (IDateFieldDefinition)null, data);
            if (field is IBasicDataField)
                return (AggregateValue)DataFieldValueConverter.ToBoolItem(field is IBasicDataField ? (IBasicDataField)field : (IBasicDataField)null, data);
            return field is IChartDataField ? DataFieldValueConverter.ToUnknownItem(field is IChartDataField ? (IChartDataField)field : (IChartDataField)null, data) : (AggregateValue)null;
        }

        /// <summary>
        /// The four typed readers share one shape: null data gives null, and an array returns the
        /// first row with a non-null typed value. A single object is read only when its runtime
        /// type name matches the decoded resource string; anything else yields null.
        /// </summary>
        private static string ToStringItem(IStringDataField field, object data)
        {
            if (data == null)
                return (string)null;
            if (ArrayUtil.isArray(data))
            {
                foreach (object obj in ObjectExtensions.asArray<object>(data))
                {
                    string valueOrNull = DataValueReader._stringValueOrNull(obj, field.Name);
                    if (valueOrNull != null)
                        return valueOrNull;
                }
            }
            else if (DoubleHelper.TypeOf(data) == TextResources.DecodeText("", 62862))
                return DataValueReader._stringValueOrNull(data, field.Name);
            return (string)null;
        }

        private static double? ToNumberItem(INumericDataField field, object data)
        {
            if (data == null)
                return new double?();
            if (ArrayUtil.isArray(data))
            {
                foreach (object obj in ObjectExtensions.asArray<object>(data))
                {
                    double? nullable = DataValueReader._numberValueOrNull(obj, field.Name);
                    if (nullable.HasValue)
                        return nullable;
                }
            }
            else if (DoubleHelper.TypeOf(data) == TextResources.DecodeText("", 61807))
                return DataValueReader._numberValueOrNull(data, field.Name);
            return new double?();
        }

        private static bool? ToBoolItem(IBasicDataField field, object data)
        {
            if (data == null)
                return new bool?();
            if (ArrayUtil.isArray(data))
            {
                foreach (object obj in ObjectExtensions.asArray<object>(data))
                {
                    bool? nullable = DataValueReader._boolValueOrNull(obj, field.Name);
                    if (nullable.HasValue)
                        return nullable;
                }
            }
            else if (DoubleHelper.TypeOf(data) == TextResources.DecodeText("", 60406))
                return DataValueReader._boolValueOrNull(data, field.Name);
            return new bool?();
        }

        private static ScriptDate ToDateItem(IDateFieldDefinition field, object data)
        {
            if (data == null)
                return (ScriptDate)null;
            if (ArrayUtil.isArray(data))
            {
                foreach (object obj in ObjectExtensions.asArray<object>(data))
                {
                    // The field's own parser is passed to the reader so that string cells can
                    // become dates.
                    ScriptDate date = DataValueReader._dateValueOrNull(obj, field.Name, field._dateParser());
                    if (date != null)
                        return date;
                }
            }
            else if (DoubleHelper.TypeOf(data) == TextResources.DecodeText("", 57718))
                return DataValueReader._dateValueOrNull(data, field.Name, field._dateParser());
            return (ScriptDate)null;
        }

        /// <summary>
        /// Fields whose type was never detected produce no value, whatever the data.
        /// </summary>
        private static AggregateValue ToUnknownItem(IChartDataField field, object data)
        {
            return (AggregateValue)null;
        }
    }
}
