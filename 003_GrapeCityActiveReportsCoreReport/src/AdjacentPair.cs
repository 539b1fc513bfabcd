/*
 * Represents a segment as the two neighbouring points it joins, fixed at construction because both
 * setters are private. Equality compares both ends by reference, so pairs built from distinct but
 * equal point objects take the same return as unrelated pairs, and so does a null other.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AdjacentPair : ISegmentView, IValueEquatable<ISegmentView>
    {
        private ICartesianPointView   previousPoint;
        private ICartesianPointView nextPoint;
        public ICartesianPointView         Previous
        {
            get => previousPoint; private set => previousPoint = value;
        }

        public ICartesianPointView Next
        {
            get => nextPoint;
            private set => nextPoint = value;
        }

        public AdjacentPair(ICartesianPointView previous, ICartesianPointView next)
        {
            Previous = previous;
            Next = next;
        }
        public  bool equalsWith  (ISegmentView other)
{
if ((other == null ? 0 : 1) == 0)
{
return  0 != ChartDataLoader.GetIntValue(0);
}

// The casts to object force reference comparison even if the point type overloads ==.
if ((object)Previous == (object)other.Previous)
{
return (object)Next == (object)other.Next;
}

return  0 != ChartDataLoader.GetIntValue(0);
}
    }
}
