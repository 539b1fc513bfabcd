/*
 * Acts as a plot plugin that builds bar plot definitions. _buildPlotDefinition handles only
 * options whose type is "bar": it resolves their data schema through the plot area and returns
 * null for any other type. queryInterface returns the plugin itself for two capability names. One
 * shared instance is kept in _defaultPlugin.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class BarPlotPlugin : IPlotDefinitionFactory, IInterfaceQuery, IPlugin
    {
        string myName;
        string myType;
        double myPriority;

        public BarPlotPlugin()
        {
            Name = "ar4barPlotPlugin";
            Type = "plot";
            // Name, type and priority are fixed here, because their setters are private.
            priority = 1;
        }
        public IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition data, PlotOption2 pc, ICoordinateSystemHolder previousPlotModel)
        {
            // The comparison is ordinal and case-sensitive, so "Bar" does not match.
            if (pc.type == "bar")
            {
                return new BarPlotDefinition<IPlotAreaDefinition>(data, data._findDataSchema(pc.data), pc);
            }
            return null;
        }

        public string Name {
            get
            {
                return myName;
            }
            private set
            {
                myName = value;
            }
        }
        public string Type {
            get
            {
                return myType;
            }
            private set
            {
                myType = value;
            }
        }
        public double priority {
            get
            {
                return myPriority;
            }
            private set
            {
                myPriority = value;
            }
        }
        public IInterfaceQuery queryInterface(string name)
        {
            if (name == "dataModelPlugin" || name == "extendable")
            {
                return this;
            }
            return null;
        }

        public static readonly BarPlotPlugin _defaultPlugin = new BarPlotPlugin();
    }
}
