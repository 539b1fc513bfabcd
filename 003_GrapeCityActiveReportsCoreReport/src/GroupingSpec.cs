/*
 * Pairs a sort/filter grouping definition with the name of the field it groups by. The constructor
 * works out that name in order. An explicit field argument is used first. Otherwise, for a date
 * grouping definition, the name comes from its grouping field's data field. Otherwise, for a
 * multi-grouping definition, the name comes from one entry of its field list. If none of these
 * apply, groupingField stays null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class GroupingSpec
    {
        private ISortFilterDefinition _groupingDefinition;

        private string _groupingField;

        public ISortFilterDefinition groupingDefinition
        {
            get
            {
                return _groupingDefinition;
            }

            set
            {
                _groupingDefinition = value;
            }
        }

        public string groupingField
        {
            get
            {
                return _groupingField;
            }

            set
            {
                _groupingField = value;
            }
        }

        public GroupingSpec(ISortFilterDefinition definition, string field = null)
        {
            groupingDefinition = definition;
            // An explicit field name takes precedence even when the definition would supply one,
            // and the early return skips the type checks below.
            if (field != null)
            {
                groupingField = field;
                return;
            }

            // This is checked before the multi-grouping case, so a definition that implements both
            // interfaces takes its name from the date grouping field.
            if (definition is IDateGroupingDefinition)
            {
                IDateGroupingDefinition dateGrouping = definition as IDateGroupingDefinition;
                groupingField = dateGrouping._groupingFieldDefinition._dataField.Name;
                return;
            }

            if (definition is IMultiGroupingDefinition)
            {
                IMultiGroupingDefinition multiGrouping = definition as IMultiGroupingDefinition;
                // The entry is picked by the index that ChartDataLoader.GetIntValue(0) returns,
                // and its data field's Name becomes the grouping field.
                groupingField = ArrayExtensions.Get<IDataFieldDefinition>(multiGrouping._groupingFieldDefinitions, ChartDataLoader.GetIntValue(0))._dataField.Name;
            }
        }
    }
}
