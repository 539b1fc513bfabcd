/*
 * Plugin that builds parallel plot definitions. It accepts only plot options whose type matches
 * its own Type string, then builds the definition with the parallel view, data and legend symbol
 * builders. The definition is kept only if its first value encoding is a field encoding. The
 * plugin answers interface queries for two names, and one shared instance is exposed as
 * _defaultPlugin.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ParallelPlotPlugin : IPlotDefinitionFactory, IInterfaceQuery, IPlugin
    {
        private string _name;
        private string _type;
        private double _priority;
        public ParallelPlotPlugin()
        {
            Name = "gDxp024xjjs8UnVcUJMuaOtisgG1";
            // The priority is fixed at 2, and the setters are private, so Name, Type and priority
            // cannot change after construction.
            priority = 2;
            Type = "gXGRJcPseQtMKl98ZciPNfV6t0P2";
        }
        public IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition areaDefinition, PlotOption2 option, ICoordinateSystemHolder coordinateSystem)
        {
            ParallelPlotDefinitionFactory<IPlotAreaDefinition> definition = default;
            IValueEncoding[] valueDefinitions = default;

            // This literal is the same one assigned to Type in the constructor, so options for
            // other plot types fall through and return null.
            if (option.type == "gXGRJcPseQtMKl98ZciPNfV6t0P2")
            {
                definition = new ParallelPlotDefinitionFactory<IPlotAreaDefinition>(areaDefinition, areaDefinition._findDataSchema(option.data), option, "gdC1P0DhgQUw0e0KyuX213lfPKI3", new ParallelPlotViewBuilder(), new PlotDataBuilder(), new LegendSymbolBuilder(false, false), null);
                valueDefinitions = definition._getValueDefinitions();
                // A definition with no value encodings, or whose first encoding is not an
                // IFieldEncodingDefinition, is dropped and null is returned. Callers must treat
                // null as "this plugin does not handle the option".
                if (valueDefinitions != null && valueDefinitions.Length != 0)
                {
                    if (ArrayExtensions.Get<IValueEncoding>(valueDefinitions, 0) is IFieldEncodingDefinition)
                    {
                        return definition;
                    }
                }
            }
            return null;
        }
        public string Name
        {
            get
            {
                return _name;
            }
            private set
            {
                _name = value;
            }
        }
        public string Type
        {
            get
            {
                return _type;
            }
            private set
            {
                _type = value;
            }
        }
        public double priority
        {
            get
            {
                return _priority;
            }
            private set
            {
                _priority = value;
            }
        }
        public IInterfaceQuery queryInterface(string name)
        {
            // Either name returns this plugin itself, and any other name returns null.
            if (name == "g1k0qMXFdMP8SWZczsfohBUOcgY2" || name == TextResources.DecodeText("", 60509))
            {
                return this;
            }
            return null;
        }
        public static readonly ParallelPlotPlugin _defaultPlugin = new ParallelPlotPlugin();
    }
}
