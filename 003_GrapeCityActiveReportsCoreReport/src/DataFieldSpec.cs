/*
 * Wraps a single data field definition so it can be passed around as a field specification. The
 * constructor stores it as given, which may be null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DataFieldSpec
    {
        private IDataFieldDefinition _dataFieldDefinition;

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

        public DataFieldSpec(IDataFieldDefinition definition)
        {
            dataFieldDefinition = definition;
        }
    }
}
