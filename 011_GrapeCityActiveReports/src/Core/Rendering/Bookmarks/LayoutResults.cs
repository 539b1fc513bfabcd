namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Makes the results of a <see cref="LayoutList{T}"/> step.
    /// </summary>
    internal static class LayoutResults
    {
        public static LayoutResult<T> Complete<T>(int size, T body, EndSection endSection) => new LayoutResult<T>(false, false, size, body, null, endSection);

        public static LayoutResult<T> Split<T>(int size, T body, LayoutList<T> tail, EndSection endSection) => new LayoutResult<T>(false, false, size, body, tail, endSection);

        public static LayoutResult<T> Fail<T>() => new LayoutResult<T>(true, false, 0, default(T), null, EndSection.None);

        /// <summary>A page break: nothing on this place, the layout goes on with the rest on the next one.</summary>
        public static LayoutResult<T> PageBreak<T>(LayoutList<T> tail, EndSection endSection) => new LayoutResult<T>(false, true, 0, default(T), tail, endSection);

        /// <summary>The result with another rest.</summary>
        public static LayoutResult<T> WithTail<T>(LayoutResult<T> result, LayoutList<T> tail) => new LayoutResult<T>(result.IsFailed, result.IsPageBreak, result.Size, result.Body, tail, result.EndSection);
    }
}
