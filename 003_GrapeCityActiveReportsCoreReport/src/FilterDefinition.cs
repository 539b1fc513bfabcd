/*
 * Pairs a name with a type for filter definitions; both are set once in the constructor and cannot
 * change afterwards.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class FilterDefinition : INamedTypedItem
    {
        private string _name;
        private string _type;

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

        public FilterDefinition(string name, string type)
        {
            Name = name;
            Type = type;
        }

        /// <summary>
        /// The two shared definitions are built from different name resources but from the same
        /// type resource, so they differ only by name.
        /// </summary>
        public static readonly FilterDefinition _valueFilter = new FilterDefinition(TextResources.DecodeText("", 58611), TextResources.DecodeText("", 57675));
        public static readonly FilterDefinition _categoryFilter = new FilterDefinition(TextResources.DecodeText("", 60243), TextResources.DecodeText("", 57675));
    }
}
