using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// The items of a report item (columns, groups, plots, ...), counted.
    /// </summary>
    public interface IItemCollection<out T> : IEnumerable<T>
    {
        int Count { get; }

        T this[int index] { get; }
    }
}
