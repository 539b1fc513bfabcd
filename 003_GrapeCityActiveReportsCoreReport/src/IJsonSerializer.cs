/*
 * Declares a small JSON serialization contract. A serializer writes an object to a writer, and a
 * provider supplies that serializer and its settings. Converters report whether they handle a type
 * and write values given the provider. Settings expose four ignore and include flags.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Provide api to serialize.
	/// </summary>
	internal interface IJsonSerializer
	{
		void _serialize(IJsonWriter json, object value);
	}
	internal interface IJsonSerializerProvider
	{
		IJsonSerializerSettings _getJsonSerializerSettings();
		IJsonSerializer _getJsonSerializer();
	}
	internal interface IJsonConverter
	{
		bool _canConvert(object objectType);
		void _writeJson(IJsonWriter writer, object value, IJsonSerializerProvider serializer);
	}
	internal interface IJsonSerializerSettings
	{
		bool _getIgnoreNullValues();
		bool _getIgnoreReadOnlyFields();
		bool _getIgnoreReadOnlyProperties();
		bool _getIncludeFields();
	}
}
