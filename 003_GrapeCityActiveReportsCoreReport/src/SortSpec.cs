/*
 * Pairs a sort definition with the data field definition it sorts on. The constructor stores both
 * references as given, and the setters allow either to be replaced later without checks.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SortSpec
    {
        private ISortDefinition _sortDefinition;

        private IDataFieldDefinition _dataFieldDefinition;

        public ISortDefinition sortDefinition
        {
            get
            {
                return _sortDefinition;
            }

            set
            {
                _sortDefinition = value;
            }
        }

        public IDataFieldDefinition dataFieldDefinition
        {
            get
            {
                return _dataFieldDefinition;
            }

            set
            {
                _dataFieldDefinition = value;
            }
        }

        /// <summary>
        /// No validation happens here: either argument may be null, and only the references are
        /// kept.
        /// </summary>
        public SortSpec(ISortDefinition sort, IDataFieldDefinition definition)
        {
            sortDefinition = sort;
            dataFieldDefinition = definition;
        }
    }
}
