namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// What one place took of a <see cref="LayoutList{T}"/>: the extent used, the piece laid out
    /// there, and the rest for the next place (null once complete).
    /// </summary>
    internal sealed class LayoutResult<T>
    {
        internal LayoutResult(bool failed, bool pageBreak, int size, T body, LayoutList<T> tail, EndSection endSection)
        {
            IsFailed = failed;
            IsPageBreak = pageBreak;
            Size = size;
            Body = body;
            Tail = tail;
            EndSection = endSection;
        }

        public bool IsFailed { get; }

        public bool IsPageBreak { get; }

        public bool IsCompleted => !IsFailed && Tail == null;

        public int Size { get; }

        public T Body { get; }

        public LayoutList<T> Tail { get; }

        public EndSection EndSection { get; }
    }

    /// <summary>
    /// How a layout ends on a place.
    /// </summary>
    internal enum EndSection
    {
        None,
        PageBreak
    }
}
