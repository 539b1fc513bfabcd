namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Makes the results of a <see cref="LayoutList{T}"/> step.
    /// </summary>
    internal static class aeh
    {
        public static aej<T> Complete<T>(int size, T body, EndSection endSection) => new aej<T>(false, false, size, body, null, endSection);

        public static aej<T> Split<T>(int size, T body, LayoutList<T> tail, EndSection endSection) => new aej<T>(false, false, size, body, tail, endSection);

        public static aej<T> Fail<T>() => new aej<T>(true, false, 0, default(T), null, EndSection.None);

        /// <summary>A page break: nothing on this place, the layout goes on with the rest on the next one.</summary>
        public static aej<T> PageBreak<T>(LayoutList<T> tail, EndSection endSection) => new aej<T>(false, true, 0, default(T), tail, endSection);

        /// <summary>The result with another rest.</summary>
        public static aej<T> WithTail<T>(aej<T> result, LayoutList<T> tail) => new aej<T>(result.IsFailed, result.IsPageBreak, result.Size, result.Body, tail, result.EndSection);
    }
}
