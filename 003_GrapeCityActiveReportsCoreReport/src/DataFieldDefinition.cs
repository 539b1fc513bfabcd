/*
 * Holds a grouping field definition together with optional sort, filter and date mode settings,
 * and serves both the date-grouping and the sort/filter definition interfaces.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DataFieldDefinition : IDateGroupingDefinition, ISortFilterDefinition
    {
        /// <summary>
        /// Only the grouping field is required. Sort, filter and date mode default to null, meaning
        /// not set. All four values are assigned only here.
        /// </summary>
        public DataFieldDefinition(IDataFieldDefinition groupingFieldDefinition, ISortDefinition sortDefinition = null, INamedTypedItem filterDefinition = null, GrapeCity.DataVisualization.Options.DateMode? dateMode = null)
        {
            _groupingFieldDefinition = groupingFieldDefinition;
            _sortDefinition = sortDefinition;
            _filterDefinition = filterDefinition;
            _dateMode = dateMode;
        }

        public IDataFieldDefinition _groupingFieldDefinition { get; private set; }

        public ISortDefinition _sortDefinition { get; private set; }

        public INamedTypedItem _filterDefinition { get; private set; }

        public GrapeCity.DataVisualization.Options.DateMode? _dateMode { get; private set; }
    }
}
