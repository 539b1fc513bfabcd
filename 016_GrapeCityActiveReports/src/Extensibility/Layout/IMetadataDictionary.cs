using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Extensibility.Layout
{
    /// <summary>
    /// Metadata entries by name; an entry that holds children is itself a dictionary.
    /// </summary>
    public interface IMetadataDictionary : IEnumerable<IMetadataDictionaryEntry>
    {
        IMetadataDictionaryEntry this[string name] { get; }
    }
}
