using GrapeCity.ActiveReports.Core.Rendering.Bookmarks;

namespace GrapeCity.ActiveReports.Rendering.Components.Table
{
  // A fixed page fills a table's frame with blank rows when its RepeatBlankRows says FillPage.
  internal sealed partial class Table : IFixedPageTable
  {
  }
}
