/*
 * Exposes a SectionDocument as an IFilteredDocument by wrapping each of its pages in a
 * FilteredPage, identified through the document's page collection.
 */
using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section.Document.Filters;

namespace GrapeCity.ActiveReports.Internal
{
    internal class SectionDocumentAdapter : IFilteredDocument
    {
        private readonly SectionDocument _document;

        internal SectionDocumentAdapter(SectionDocument document)
        {
            // A null document throws at construction.
            _document = document ?? throw new ArgumentNullException(nameof(document));
        }

        public IEnumerable<IFilteredPage> Pages
        {
            get
            {
                // The count is read once when enumeration starts, and each enumeration creates new
                // FilteredPage objects per index.
                int count = _document.Pages.Count;
                for (int index = 0; index < count; index++)
                {
                    yield return new FilteredPage(_document.Pages, _document.Pages.GetIdentifierByIndexInternal(index));
                }
            }
        }

        /// <summary>
        /// Read from the live page collection on every access.
        /// </summary>
        public int PagesCount => _document.Pages.Count;
    }
}
