/*
 * Holds one integer radius per rectangle corner; the rounded-rectangle drawing code reads these
 * radii and shrinks them for inner lines.
 */
namespace GrapeCity.ActiveReports.Internal
{
    internal class CornerRadii
    {
        public int TopLeft { get; set; }

        public int TopRight { get; set; }

        public int BottomRight { get; set; }

        public int BottomLeft { get; set; }
    }
}
