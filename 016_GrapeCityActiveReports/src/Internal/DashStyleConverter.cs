/*
 * Maps report pen styles onto the drawing library's dash styles, so shape outlines can be stroked
 * through GcGraphics.
 */
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.Documents.Drawing;

namespace GrapeCity.ActiveReports.Internal
{
  internal static class DashStyleConverter
  {
    public static DashStyle ToGcDoc(this PenStyles dashStyle)
    {
      switch (dashStyle)
      {
        // Transparent has no dash counterpart and becomes Solid, as does any unlisted value
        // through the default branch.
        case PenStyles.Transparent:
        case PenStyles.Solid:
          return DashStyle.Solid;
        case PenStyles.Dot:
          return DashStyle.Dot;
        case PenStyles.Dash:
          return DashStyle.Dash;
        case PenStyles.DashDot:
          return DashStyle.DashDot;
        case PenStyles.DashDotDot:
          return DashStyle.DashDotDot;
        default:
          return DashStyle.Solid;
      }
    }
  }
}
