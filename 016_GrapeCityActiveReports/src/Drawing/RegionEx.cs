using System.Drawing;

namespace GrapeCity.ActiveReports.Drawing
{
    /// <summary>
    /// An area of the page (in twips) made of figures: where a chart element reacts to the reader.
    /// </summary>
    public class RegionEx
    {
        internal readonly Region Region;

        /// <summary>
        /// An empty region.
        /// </summary>
        public RegionEx()
        {
            Region = new Region();
            Region.MakeEmpty();
        }

        private RegionEx(Region region)
        {
            Region = region;
        }

        public static RegionEx CreateRegion(PathEx path)
        {
            return new RegionEx(new Region(path.Path));
        }

        public static RegionEx CreateRegion(RectangleF rectangle)
        {
            return new RegionEx(new Region(rectangle));
        }

        public void Union(PathEx path)
        {
            Region.Union(path.Path);
        }

        public void Exclude(PathEx path)
        {
            Region.Exclude(path.Path);
        }
    }
}
