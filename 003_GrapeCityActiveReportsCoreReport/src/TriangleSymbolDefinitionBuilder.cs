/*
 * Registers the triangle marker as a plugin with the name "Triangle", the type "Default" and
 * priority 1. A shared static instance returns a new TriangleSymbolDefinition on each
 * buildSymbolDefinition call.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TriangleSymbolDefinitionBuilder : ISymbolDefinitionBuilder, IInterfaceQuery, IPlugin
    {
        private string pluginName;
        private string pluginType;
        private double pluginPriority;

        public TriangleSymbolDefinitionBuilder()
        {
            Name = "Triangle";
            Type = "Default";
            priority = 1;
        }

        public ISymbolDefinition buildSymbolDefinition()
        {
            return new TriangleSymbolDefinition();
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
        /// for any other value, a null query included.
        /// </summary>
        public IInterfaceQuery queryInterface(string query)
        {
            if (query == "" || query == "IPointSymbolDefinitionBuilder")
                return this;

            return null;
        }

        /// <summary>
        /// The setters are private, so this shared instance always reports the name, type and
        /// priority set in its constructor.
        /// </summary>
        public static readonly TriangleSymbolDefinitionBuilder _triangleSymbolDefinitionBuilder = new TriangleSymbolDefinitionBuilder();
    }
}
