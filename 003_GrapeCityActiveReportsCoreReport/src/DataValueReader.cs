/*
 * Reads one named property of a row object as an AggregateValue and narrows it to bool, date,
 * string or number through DataValueConverter, with null standing for an absent result.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DataValueReader
    {
        public static AggregateValue _dataValue(object item, string name)
        {
            object obj = EnumHelpers.getPropertyValue(item, name);
            return DataValueConverter.FromObject(obj);
        }

        public static bool? _boolValueOrNull(object item, string name)
        {
            return DataValueConverter.ToNullableBoolean(DataValueReader._dataValue(item, name));
        }

        public static ScriptDate _dateValueOrNull(object item, string name, IDateParser2 dateParser)
        {
            // A value passing the type check is cast to string and parsed with the supplied parser
            // before conversion. If parsing fails, the parser's null result is what
            // TryToDateTimeValue receives.
            AggregateValue value = DataValueReader._dataValue(item, name);
            if (DoubleHelper.TypeOf(value) == TextResources.DecodeText("", 60616))
                value = (AggregateValue)dateParser._parseDate((string)value);
            return DataValueConverter.TryToDateTimeValue(value);
        }

        public static string _stringValueOrNull(object item, string name)
        {
            return DataValueConverter.TryToStringValue(DataValueReader._dataValue(item, name));
        }

        public static double? _numberValueOrNull(object item, string name)
        {
            return DataValueConverter.ToNullableDouble(DataValueReader._dataValue(item, name));
        }
    }
}
