using System;
using System.Collections.Concurrent;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Layouts made of nothing, and layouts seen through a change of their pieces.
    /// </summary>
    internal static class LayoutLists
    {
        private static readonly ConcurrentDictionary<Type, object> Zeros = new ConcurrentDictionary<Type, object>();

        /// <summary>The layout that takes no room and shows nothing (one per piece type).</summary>
        public static LayoutList<T> Zero<T>() =>
            (LayoutList<T>)Zeros.GetOrAdd(typeof(T), _ => new LayoutList<T>(available => LayoutResults.Complete(0, default(T), EndSection.None)));

        public static bool IsZero<T>(LayoutList<T> layout) => ReferenceEquals(layout, Zero<T>());

        /// <summary>A layout that takes no room and gives the piece on any place.</summary>
        public static LayoutList<T> Empty<T>(T piece) =>
            new LayoutList<T>(available => available <= 0 ? LayoutResults.Fail<T>() : LayoutResults.Complete(0, piece, EndSection.None));

        /// <summary>The result with its piece, and the pieces of its rest, changed.</summary>
        public static LayoutResult<T1> Convert<T0, T1>(LayoutResult<T0> result, Func<T0, T1> convert) =>
            new LayoutResult<T1>(result.IsFailed, result.IsPageBreak, result.Size,
                result.IsFailed || result.IsPageBreak || result.Body == null ? default(T1) : convert(result.Body),
                Convert(result.Tail, convert), result.EndSection);

        /// <summary>The layout with each piece changed as it is laid out.</summary>
        public static LayoutList<T1> Convert<T0, T1>(LayoutList<T0> layout, Func<T0, T1> convert) =>
            layout == null ? null : new LayoutList<T1>(available => Convert(layout.Invoke(available), convert));

        /// <summary>A fold of the end sections it is given: a page break once seen stays.</summary>
        public static Func<EndSection, EndSection> MakeEndSectionCombiner()
        {
            var combined = EndSection.None;
            return endSection => combined = endSection > combined ? endSection : combined;
        }
    }
}
