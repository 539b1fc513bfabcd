namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DataValueComparer
	{
		/// <summary>
		/// <para>Compares two objects. The basic idea is -1 means a&lt;b, 0 means a==b, 1 means a&gt;b, other value means they are uncomparable.</para>
		/// </summary>
		/// <param name="a">
		/// The first object to compare.
		/// </param>
		/// <param name="b">
		/// The second object to compare.
		/// </param>
		/// <returns>-1 means a&lt;b, 0 means a==b, 1 means a&gt;b, other value means they
		/// are uncomparable</returns>
		public double _compare(object a, object b, IFieldDefinition dataField)
		{
			dataField = DataFieldValueConverter._getDataField(dataField);
			if (dataField is INumericDataField)
			{
				return DataValueComparer2._defaultDataValueTypeComparer._compare((AggregateValue)DataValueReader._numberValueOrNull(a, (dataField as INumericDataField).Name), (AggregateValue)DataValueReader._numberValueOrNull(b, (dataField as INumericDataField).Name));
			}
			else if (dataField is IStringDataField)
			{
				return DataValueComparer2._defaultDataValueTypeComparer._compare((AggregateValue)DataValueReader._stringValueOrNull(a, (dataField as IStringDataField).Name), (AggregateValue)DataValueReader._stringValueOrNull(b, (dataField as IStringDataField).Name));
			}
			else if (dataField is IDateFieldDefinition)
			{
				return DataValueComparer2._defaultDataValueTypeComparer._compare((AggregateValue)DataValueReader._dateValueOrNull(a, (dataField as IDateFieldDefinition).Name, (dataField as IDateFieldDefinition)._dateParser()), (AggregateValue)DataValueReader._dateValueOrNull(b, (dataField as IDateFieldDefinition).Name, (dataField as IDateFieldDefinition)._dateParser()));
			}
			else if (dataField is IBasicDataField)
			{
				return DataValueComparer2._defaultDataValueTypeComparer._compare((AggregateValue)DataValueReader._boolValueOrNull(a, (dataField as IBasicDataField).Name), (AggregateValue)DataValueReader._boolValueOrNull(b, (dataField as IBasicDataField).Name));
			}
			return ChartDataLoader.GetDoubleValue(0);
		}

		public static readonly DataValueComparer _defaultComparer = new DataValueComparer();
	}
}
