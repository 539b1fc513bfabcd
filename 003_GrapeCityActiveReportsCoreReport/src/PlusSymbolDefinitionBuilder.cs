/*
 * Registers the plus marker as a plugin. One shared instance, held in the static field, reports
 * the name "Plus", an empty type and priority 0, and each buildSymbolDefinition call returns a new
 * PlusSymbolDefinition.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PlusSymbolDefinitionBuilder : ISymbolDefinitionBuilder, IInterfaceQuery, IPlugin
    {
        private string pluginName;
        private string pluginType;
        private double pluginPriority;

        public PlusSymbolDefinitionBuilder()
        {
            Name = "Plus";
            Type = "";
            priority = 0;
        }

        public ISymbolDefinition buildSymbolDefinition()
        {
            return new PlusSymbolDefinition();
        }

        public string Name
        {
            get
            {
                return pluginName;
            }
            private set
            {
                pluginName = value;
            }
        }

        public string Type
        {
            get
            {
                return pluginType;
            }
            private set
            {
                pluginType = value;
            }
        }

        public double priority
        {
            get
            {
                return pluginPriority;
            }
            private set
            {
                pluginPriority = value;
            }
        }

        /// <summary>
        /// Answers with itself for an empty query or "IPointSymbolDefinitionBuilder" and with null
        /// for anything else, a null query included.
        /// </summary>
        public IInterfaceQuery queryInterface(string query)
        {
            if (query == "" || query == "IPointSymbolDefinitionBuilder")
                return this;

            return null;
        }

        /// <summary>
        /// The properties have private setters, so this shared instance keeps the values set in its
        /// constructor.
        /// </summary>
        public static readonly PlusSymbolDefinitionBuilder _plusSymbolDefinitionBuilder = new PlusSymbolDefinitionBuilder();
    }
}
