/*
 * Holds a detail encoding together with an aggregate value as a point key. When the value is a
 * string and the encoding's data field is a date field with a parser, the constructor stores the
 * parsed date instead of the string.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
	internal class DetailPointKey : IPointKeyProvider {
		private readonly ISingleFieldDetailEncoding definition;
		private readonly AggregateValue key;
		public DetailPointKey(ISingleFieldDetailEncoding detailDefinition,AggregateValue value) {
			definition = detailDefinition;
			key = NormalizeKey(detailDefinition,value);
		}
		public ISingleFieldDetailEncoding _definition() {
			return definition;
		}
		public AggregateValue _key() {
			return key;
		}
		/// <summary>
		/// Reads the field through the `definition` field instead of the parameter, so `definition`
		/// must be assigned first, as the constructor does.
		/// </summary>
		private AggregateValue NormalizeKey(ISingleFieldDetailEncoding detailDefinition,AggregateValue value) {
			IFieldDefinition field = definition._dataFieldDefinition._dataField;
			if(DataValueConverter.IsStringValue(value)) {
				if(field is IDateFieldDefinition) {
					IDateParser2 parser = (field as IDateFieldDefinition)._dateParser();
					if(parser != null) {
						ScriptDate date = parser._parseDate(DataValueConverter.ToStringValue(value));
						// If parsing gives no date, the original string value is kept.
						if(date != null) {
							return DataValueConverter.FromObject(date);
						}
					}
				}
			}
			return value;
		}
	}
}
