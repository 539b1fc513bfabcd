using GrapeCity.ActiveReports.Layout;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Rectangle arithmetic.
    /// </summary>
    internal static class RectHelper
    {
        /// <summary>The rectangle at the same place with another size.</summary>
        public static Rect<int> Resize(Rect<int> rect, int width, int height) => new Rect<int>(rect.Left, rect.Top, width, height);
    }
}
