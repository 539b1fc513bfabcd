/*
 * Builds legend initializers for value-encoded legends: when a legend's definition is value
 * encoded and the legend is a PointCollection, it wraps the collection and its definitions in a
 * SeriesPointBuilder. Any other legend yields null. A shared default instance is exposed, and an
 * interface query returns the plugin itself only for a matching name.
 */
using System;
using System.Collections.Generic;


namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ValueEncodedLegendPlugin : ILegendInitializerBuilderHost, IInterfaceQuery, IPlugin
    {
		private string _name;
		private string _type;
		private double _priority;
        
		public static readonly ValueEncodedLegendPlugin _defaultPlugin = new ValueEncodedLegendPlugin ();
        public ValueEncodedLegendPlugin()
		{
			Name = "";
			Type = "";
			priority = ChartDataLoader.GetDoubleValue(0);
		}
		
        public ILegendInitializer _buildLegendInitializer(ILegend a)
        {
            if ((a._getDefinition() as IValueEncodedLegend) != null)
            {
                // Both checks must pass, so a value-encoded definition on a legend that is not a
                // PointCollection also falls through to null.
                if ((a as PointCollection) != null)
                {
                    // The collection's definitions are converted into a list of
                    // IValueEncodedLegend before they are handed to the builder.
                    List<IValueEncodedLegend> definitions = ArrayExtensions.asArray<IValueEncodedLegend>((a as PointCollection)._definitions);
                    return new SeriesPointBuilder(a as PointCollection, definitions);
                }
            }
		
            return null;
        }
        

		public string Name { get{ return this._name; } private set{ this._name = value; } }


		public string Type { get{ return this._type; } private set{ this._type = value; } }


		public double priority { get{ return this._priority; } private set{ this._priority = value; } }


		public IInterfaceQuery queryInterface(string a)
		{
			if (a == "" || a == "")
				return this;

			return null;
		}
	}
}
