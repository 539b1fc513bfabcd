/*
 * Passes a search result collection to bindings unchanged through the AdapterConverter base, so
 * the same collection instance is returned.
 */
using System.Collections.ObjectModel;
using GrapeCity.Viewer.Common.ViewModel;

namespace GrapeCity.ActiveReports.Converters
{
    public class SearchResultCollectionConverter : AdapterConverter<ObservableCollection<SearchResultViewModel>, ObservableCollection<SearchResultViewModel>>
    {
        public SearchResultCollectionConverter() : base(
            delegate (ObservableCollection<SearchResultViewModel> collection)
            {
                return collection;
            })
        {
        }
    }
}
