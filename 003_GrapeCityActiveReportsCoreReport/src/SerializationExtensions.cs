/*
 * Adds ToJson to chart specs, which serializes a spec to a JSON string through a
 * Utf8JsonValueWriter using a single chart-option converter.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal static class SerializationExtensions
	{
    public static string ToJson(this IChartSpec spec){
      var converters=new List<IJsonConverter>{(IJsonConverter)ChartOptionJsonConverter._defaultConverter};
      using (var writer=new Utf8JsonValueWriter())
      {
  		new ConverterJsonSerializer(new SerializerOptions(false,true,false,false),converters)._serialize(writer,spec);
  		// The string is read inside the using block, before the writer is disposed.
  		return writer.ToString();
      }
    }
  }
}
