/*
 * Holds a category encoding made from one or more data field definitions. It hands the fields, the
 * null-exclusion flag and the two sort definitions to the DataFieldSeries base, and keeps an
 * optional date mode of its own. The identifier joins the field names with underscores and is
 * computed once, on first request. The label comes from the first field only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Core.Data.DataEngine;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CategoryEncodingDefinition :
        DataFieldSeries,
        ICategoryEncodingDefinition,
        IMultiFieldCategoryEncoding,
        ICategoryEncoding,
        EncodingDefinition,
        IPlotDefinitionHost,
        IEncodingLabelSource
    {
        private string _identifier;

        public CategoryEncodingDefinition(
            IPlotDefinition2 context,
            List<IDataFieldDefinition> dataFieldDefinitions,
            bool excludeNulls,
            ISortDefinition groupDefinitionForSorting,
            ISortDefinition groupDefinitionForSorting2,
            DateMode? dateMode
        ) : base(
            context,
            dataFieldDefinitions,
            excludeNulls,
            groupDefinitionForSorting,
            groupDefinitionForSorting2
        )
        {
            _dateMode = dateMode;
            _identifier = null;
        }

        #region _dateMode

        public DateMode? _dateMode
        {
            get;
            private set;
        }

        #endregion _dateMode

        public string _getIdentifier()
        {
            // The cached value is built on the first call and then reused, so a later change to
            // the field list is not reflected. For fields named Year and Month the result is
            // Year_Month.
            if (_identifier == null)
            {
                List<string> names = _dataFieldDefinitions.Select(x => x._dataField._name).ToList();

                _identifier = String.Join("_", names);
            }
            return _identifier;
        }

        public string _getLabel()
        {
            // This throws if the field list is empty; CategoryEncodingDefinitionBuilder only
            // constructs this type when the list holds at least one field.
            return _dataFieldDefinitions[0]._label;
        }
    }
}
