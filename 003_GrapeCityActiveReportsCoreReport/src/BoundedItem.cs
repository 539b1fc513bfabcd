/*
 * Takes a snapshot of another provider's bounding rectangle and keeps it for later queries. The
 * rectangle goes through clone() when it is stored and again each time it is read, so callers
 * never receive the stored reference itself.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class BoundedItem : IBoundingRectProvider, IInterfaceQuery
    {
        private readonly IRectangle _boundingRectangle;

        /// <summary>
        /// Returns null when the item is null or reports no rectangle, so callers must handle a
        /// null result. Otherwise it wraps the rectangle the item reported at the moment of the
        /// call.
        /// </summary>
        public static IBoundingRectProvider Pack(IBoundingRectProvider item)
        {
            if (item != null)
            {
                IRectangle bounds = item._getBoundingRectangle();
                if (bounds != null)
                {
                    return new BoundedItem(bounds);
                }
            }
            return null;
        }

        protected BoundedItem(IRectangle boundingRectangle)
        {
            _boundingRectangle = boundingRectangle.clone();
        }

        public IRectangle _getBoundingRectangle()
        {
            return _boundingRectangle.clone();
        }

        public IInterfaceQuery queryInterface(string name)
        {
            if (name == TextResources.DecodeText("", 59853))
            {
                return this;
            }
            return null;
        }
    }
}
