using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.Document.Section.Document.Filters
{
    /// <summary>
    /// Provides methods to create <see cref="IFilteredDocument"/>.
    /// </summary>
    public static class FilteredDocumentFactory
    {
        /// <summary>
        /// Filters document pages according to the specified range.
        /// </summary>
        /// <param name="document">Source document.</param>
        /// <param name="range">Range of pages to print.</param>
        /// <returns>Source document with pages filtered.</returns>
        public static IFilteredDocument FilterByPageRange(this IFilteredDocument document, string range)
        {
            // Same as the overload below with no page map.
            return FilterByPageRange(document, range, null);
        }

        /// <summary>
        /// Filters document pages according to the specified range.
        /// </summary>
        /// <param name="document">Source document.</param>
        /// <param name="range">Range of pages to print.</param>
        /// <param name="pagesMap">Map of modified pages.</param>
        /// <returns>Source document with pages filtered.</returns>
        public static IFilteredDocument FilterByPageRange(this IFilteredDocument document, string range, IDictionary<int, int>? pagesMap)
        {
            // Filtering is deferred to the wrapper; the range string is not checked here.
            return new PageRangeDocument(document, range, pagesMap);
        }

        /// <summary>
        /// Creates <see cref="IFilteredDocument"/> for specified <paramref name="document"/>.
        /// </summary>
        /// <param name="document">Source document.</param>
        /// <returns><see cref="IFilteredDocument"/> for specified <paramref name="document"/>.</returns>
        public static IFilteredDocument ConvertToFilteredDocument(this SectionDocument document)
        {
            return new SectionDocumentAdapter(document);
        }

        /// <summary>
        /// Creates <see cref="IFilteredPage"/> for specified <paramref name="page"/>.
        /// </summary>
        /// <param name="page">Source page.</param>
        /// <returns><see cref="IFilteredPage"/> for specified <paramref name="page"/>.</returns>
        public static IFilteredPage ConvertToFilteredPage(this Core.Document.Page page)
        {
            // An empty identifier is used because a lone page has no owning page collection.
            return new FilteredPage(page, Guid.Empty);
        }
    }
}
