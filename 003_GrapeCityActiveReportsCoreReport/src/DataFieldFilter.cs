/*
 * Pairs a list of data field definitions with a named, typed filter item, so that one filter can
 * be carried together with the fields it applies to. The class only stores the two references and
 * does no checking; either one may be null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DataFieldFilter
    {
        private System.Collections.Generic.List<IDataFieldDefinition> _dataFieldDefinitions;

        private INamedTypedItem _filterDefinition;

        public System.Collections.Generic.List<IDataFieldDefinition> dataFieldDefinitions
        {
            get
            {
                return _dataFieldDefinitions;
            }

            set
            {
                _dataFieldDefinitions = value;
            }
        }

        public INamedTypedItem filterDefinition
        {
            get
            {
                return _filterDefinition;
            }

            set
            {
                _filterDefinition = value;
            }
        }

        /// <summary>
        /// Only the reference to the list is kept. Items that the caller adds to or removes from
        /// the same list later are seen through dataFieldDefinitions.
        /// </summary>
        public DataFieldFilter(System.Collections.Generic.List<IDataFieldDefinition> definitions, INamedTypedItem filter)
        {
            dataFieldDefinitions = definitions;
            filterDefinition = filter;
        }
    }
}
