namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// A place (in layout units, twips, for Point&lt;int&gt;).
    /// </summary>
    internal struct Point<T>
    {
        public Point(T x, T y)
        {
            X = x;
            Y = y;
        }

        public T X { get; }

        public T Y { get; }
    }
}
