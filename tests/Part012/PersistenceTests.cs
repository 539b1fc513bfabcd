using System.Xml;
using ActiveReports.Chart.Internal;
using GrapeCity.ActiveReports.Chart;
using Xunit;

namespace Tests.Part012
{
	public class PersistenceTests
	{
		[Fact]
		public void CustomPropertiesSavedToXmlLoadBackTheSameValues()
		{
			var saved = new CustomProperties(new[]
			{
				new KeyValuePair("Values", new[] { 1.5, 4.0, 2.25 }),
				new KeyValuePair("Caption", "sales"),
				new KeyValuePair("Gap", 7)
			});
			var doc = new XmlDocument();
			var save = new GraphXmlSerializationContext(GraphXmlSerializationContext.DirectionType.ToXml, doc, true, true);
			XmlNode node = SerializationHelper.SerializeValue(saved, "CustomProperties", save);

			var loaded = new CustomProperties(new[]
			{
				new KeyValuePair("Values", new double[0]),
				new KeyValuePair("Caption", ""),
				new KeyValuePair("Gap", 0)
			});
			object target = loaded;
			var load = new GraphXmlSerializationContext(GraphXmlSerializationContext.DirectionType.FromXml, doc, true, true);
			SerializationHelper.DeserializeValue(ref target, node, typeof(CustomProperties), load);

			Assert.Same(loaded, target);
			Assert.Equal(new[] { 1.5, 4.0, 2.25 }, (double[])loaded["Values"]);
			Assert.Equal("sales", loaded["Caption"]);
			Assert.Equal(7, loaded["Gap"]);
		}
	}
}
