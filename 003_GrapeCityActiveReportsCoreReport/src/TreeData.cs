/*
 * Declares a generic tree node with children and a parent, three delegates that pass each item's
 * index alongside it, and a date parser with a builder created for a format.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ITreeNode<T>
    {
        System.Collections.Generic.List<T> _getChildren();
        T _getParent();
    }

    internal delegate TAccumulate IndexedTransform<TAccumulate, TItem>(TAccumulate accumulator, TItem item, int index);

    internal delegate bool IndexedPredicate<T>(T item, int index);

    internal delegate void IndexedAction2<T>(T item, int index);
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IDateParser
    {
        ScriptDate parse(string text, string format);
    }

    internal interface IDateParserBuilderHost : IInterfaceQuery
    {
        IDateParser buildDateParser(string format);
    }
}
