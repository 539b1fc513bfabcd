using System;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.ToC;

namespace GrapeCity.ActiveReports.Rendering.Components.ToC
{
    /// <summary>
    /// Finds labels in the metadata of a layout (the entries and the entries nested in them); page
    /// numbers count from the given first page number.
    /// </summary>
    public sealed class BookmarkService : IBookmarkService
    {
        private readonly IMetadataDictionary _metadata;
        private readonly int _firstPageNumber;

        public BookmarkService(IMetadataDictionary metadata, int firstPageNumber)
        {
            _metadata = metadata;
            _firstPageNumber = firstPageNumber;
        }

        public int GetPageNumber(string label)
        {
            var area = Find(_metadata, label)?.LayoutArea;
            return area == null ? -1 : area.Page.PageNumber - 1 + _firstPageNumber;
        }

        private static IMetadataDictionaryEntry Find(IMetadataDictionary entries, string label)
        {
            if (entries == null)
                return null;
            foreach (var entry in entries)
            {
                if (string.Equals(entry.Name, label, StringComparison.Ordinal))
                    return entry;
                var nested = Find(entry as IMetadataDictionary, label);
                if (nested != null)
                    return nested;
            }
            return null;
        }
    }
}
