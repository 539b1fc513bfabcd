/*
 * Groups three values that describe one aggregation: a data field definition, an aggregate
 * function and the name of the field it applies to. The constructor fills all three, and the
 * public setters let callers replace any of them later without checks. The definition and field
 * name may be null; the aggregate is an enum value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AggregateDefinition
    {
        private IDataFieldDefinition _dataFieldDefinition;

        private GrapeCity.DataVisualization.Options.Aggregate _aggregate;

        private string _aggregateField;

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

        public GrapeCity.DataVisualization.Options.Aggregate aggregate
        {
            get
            {
                return _aggregate;
            }

            set
            {
                _aggregate = value;
            }
        }

        public string aggregateField
        {
            get
            {
                return _aggregateField;
            }

            set
            {
                _aggregateField = value;
            }
        }

        /// <summary>
        /// Each argument goes through its property setter unchanged, and only the reference to the
        /// definition is kept, so later changes made to that object show through this instance.
        /// </summary>
        public AggregateDefinition(IDataFieldDefinition definition, GrapeCity.DataVisualization.Options.Aggregate aggregateType, string field)
        {
            dataFieldDefinition = definition;
            aggregate = aggregateType;
            aggregateField = field;
        }
    }
}
