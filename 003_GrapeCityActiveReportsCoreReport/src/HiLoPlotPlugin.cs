/*
 * Supplies the plot definition factory for the "stockValuePoint" plot type. _buildPlotDefinition
 * turns a matching option into a HiLoPlotDefinition bound to the owner's data schema, and returns
 * null for any other type. Before building, it replaces the option's encoding values with those
 * derived by TrendlineOptionParser. queryInterface exposes the object under two names so a plugin
 * host can find it, and _defaultPlugin holds one shared instance.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <exclude />
    internal class HiLoPlotPlugin : IPlotDefinitionFactory, IInterfaceQuery, IPlugin
    {
        private string _name;
        private string _type;
        private double _priority;
        public HiLoPlotPlugin()
        {
            // Name, Type and priority are set only here; their private setters keep them fixed
            // afterwards.
            Name = "stockValuePointFactory";
            Type = "stockValuePoint";
            priority = 0;
        }

        public IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition owner, PlotOption2 options, ICoordinateSystemHolder resolver)
        {
            if (options.type == "stockValuePoint")
            {
                // This writes into the caller's options object, so the derived values are already
                // in place when the definition reads them.
                options.encodings.values = TrendlineOptionParser._fromEncodingOption(options.encodings);
                return new HiLoPlotDefinition<IPlotAreaDefinition>(
                    owner, 
                    owner._findDataSchema(options.data), 
                    options,
                    null
                    );
            }

            return null;
        }

        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        public string Type
        {
            get { return _type; }
            private set { _type = value; }
        }

        public double priority
        {
            get { return _priority; }
            private set { _priority = value; }
        }

        public IInterfaceQuery queryInterface(string typeName)
        {
            // Any other name yields null, so callers must check the result.
            if (typeName == "chartPluginObject" || typeName == "chartSeriesFactory")
                return this;
            return null;
        }

        public static readonly HiLoPlotPlugin _defaultPlugin = new HiLoPlotPlugin();
    }
} 
