using System;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Content laid out place by place: each call takes the extent available on the current place
    /// (page height for rows, page width for cells) and gives what fits there and the rest.
    /// </summary>
    internal sealed class LayoutList<T>
    {
        private readonly Func<int, LayoutResult<T>> _layout;

        public LayoutList(Func<int, LayoutResult<T>> layout)
        {
            _layout = layout ?? throw new ArgumentNullException(nameof(layout));
        }

        public LayoutResult<T> Invoke(int available) => _layout(available);
    }
}
