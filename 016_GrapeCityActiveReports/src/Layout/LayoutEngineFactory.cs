using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Extensibility.Layout;

namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// The layout service a <see cref="PageDocument"/> gives its rendering extensions: its engine
    /// hands out the document's layout, and tells the caller of it once it is built.
    /// </summary>
    internal sealed class LayoutEngineFactory : ILayoutEngineFactory, ILayoutEngine
    {
        private readonly PageDocument _document;

        public LayoutEngineFactory(PageDocument document)
        {
            _document = document;
        }

        public ILayoutEngine GetLayoutEngine() => this;

        public ILayoutTree BuildLayout(LayoutInfo layoutInfo)
        {
            var layout = _document.Layout;
            layoutInfo.Notify?.Invoke(new LayoutState(layout));
            return layout;
        }
    }
}
