namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A plugin the chart renderer registers for its charts. What it provides is named only by the
    /// hidden plugin type strings of the part, so it answers only as a plugin.
    /// </summary>
    internal class TitleElement : IInterfaceQuery, IPlugin
    {
        public TitleElement() : this(nameof(TitleElement))
        {
        }

        protected TitleElement(string name)
        {
            Name = name;
            Type = name;
            priority = 0;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        public IInterfaceQuery queryInterface(string name)
        {
            return name == nameof(IPlugin) ? this : null;
        }
    }
}
