/*
 * Filters map fields to those whose name and value are both non-empty, returning the survivors as
 * a new list.
 */
using GrapeCity.ActiveReports.PageReportModel;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.Rdl.Embedded
{
	internal static class MapFieldExtensions
	{
		public static ICollection<MapField> GetFieldsWithValue(this IEnumerable<MapField> mapFields)
		{
			// A null or empty name or value drops the field, so an empty input yields an empty
			// list.
			return mapFields.Where((MapField field) => !string.IsNullOrEmpty(field.Name) && !string.IsNullOrEmpty(field.Value)).ToList();
		}
	}
}
