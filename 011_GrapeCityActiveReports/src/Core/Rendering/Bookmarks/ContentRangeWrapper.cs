/*
 * Pairs a static content range with the report item that owns it, passing every range flag and
 * size query straight through to the wrapped range. The owner can only be set through the
 * constructor.
 */
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    internal sealed class ContentRangeWrapper : IStaticContentRange
    {
        private IStaticContentRange original;
        private IReportItem owner;
        public ContentRangeWrapper(IReportItem owner, IStaticContentRange original)
        {
            Owner = owner;
            Original = original;
        }

        private IStaticContentRange Original { get => original; set => original = value; }
        public IReportItem Owner
        {
            get => owner;
            private set => owner = value;
        }

        /// <summary>
        /// Each getter reads the wrapped range on every call, so values track its current state; a
        /// null original is not caught in the constructor and only fails here, on first access.
        /// </summary>
        public float StartVertRange { get => Original.StartVertRange; }

        public float EndVertRange { get => Original.EndVertRange; }

        public float StartHorzRange { get => Original.StartHorzRange; }

        public float EndHorzRange { get => Original.EndHorzRange; }

        public bool CompleteItemHorizontally { get => Original.CompleteItemHorizontally; }

        public bool CompleteItemVertically { get => Original.CompleteItemVertically; }

        public int ItemWidth { get => Original.ItemWidth; }

        public int ItemHeight { get => Original.ItemHeight; }
    }
}
